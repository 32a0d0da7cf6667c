/*
 * Tests the UI library: controls built from semicolon-separated layout strings, what they draw,
 * touch tracking on a kScene and the kView subview list. A layout string gives image paths, then a
 * frame, then a handler name or extra values, and the frame is scaled by a factor and shifted by
 * an offset. Drawing is observed through GUI.draws, and touches go to a small scene whose button
 * calls a public method by name.
 */
using UnityEngine;
using Xunit;

// The UI library (controls from layout strings, kScene touches, kView, kProtocol).
public class UiTests
{
    /// <summary>
    /// A 1280x768 scene that puts its background at index 0 and its button at index 1, and whose
    /// button names btnOk_Click so that releases are counted.
    /// </summary>
    private class ClickScene : kScene
    {
        public int clicks;

        public ClickScene() : base("1280,768")
        {
            addControl(new kImageControl("Basecode/Images/TopBackground;0,0,1280,768", 1, Vector2.zero));
            addControl(new kButtonControl("Basecode/Images/Top;100,100,200,100;btnOk_Click", 1, Vector2.zero));
        }

        public void btnOk_Click(kButtonControl sender)
        {
            clicks++;
        }
    }

    /// <summary>
    /// Renders the control once per frame and keeps the first draw record that each render adds, or
    /// null when a render adds none, as with hidden or unselected controls. It depends on GUI.draws
    /// growing across renders.
    /// </summary>
    private static string[] Draw(kControl control, int frames)
    {
        string[] drawn = new string[frames];
        for (int i = 0; i < frames; i++)
        {
            int before = GUI.draws.Length;
            control.render();
            GUIDraw[] draws = GUI.draws;
            drawn[i] = draws.Length > before ? draws[before].ToString() : null;
        }
        return drawn;
    }

    [Fact]
    public void ControlsAreBuiltFromLayoutStrings()
    {
        // Sets the time scale and steps the engine once before any animated control is drawn.
        Time.timeScale = 1f;
        Engine.Step();

        kButtonControl button = new kButtonControl("Basecode/Images/Top;10,20,30,40;btnTop_Click", 2, new Vector2(5, 6));
        // Scale 2 and offset (5, 6) turn 10,20,30,40 into x 10*2+5=25, y 20*2+6=46, w 30*2=60 and
        // h 40*2=80.
        Assert.Equal(new Rect(25, 46, 60, 80), button.frame);
        Assert.Equal("btnTop_Click", button.methodName);

        kLabelControl label = new kLabelControl("Hi;10,20,300,50;Z10-WIN_0;32;1,0,0,1;4", 1, Vector2.zero);
        Assert.Equal("label \"Hi\" at (10, 20, 300, 50)", Draw(label, 1)[0]);

        // The layout gives the on image and then the off image, and the switch starts on the off
        // image until switchState flips it.
        kSwitchButtonControl sound = new kSwitchButtonControl("Basecode/Images/SoundOn;Basecode/Images/SoundOff;0,0,100,100;btnSound_Click", 1, Vector2.zero);
        Assert.Equal("image SoundOff at (0, 0, 100, 100)", Draw(sound, 1)[0]);
        sound.switchState();
        Assert.Equal("image SoundOn at (0, 0, 100, 100)", Draw(sound, 1)[0]);

        // Animated: the next image each 0.5 s at 60 frames a second.
        kAnimationButton adButton = new kAnimationButton("Basecode/Images/AMoAd1,Basecode/Images/AMoAd2;0,0,10,10;btnAMoAd_Click;0.5", 1, Vector2.zero);
        // Thirty frames at 1/60 s make 0.5 s, so frames 0 to 29 show AMoAd2 and frame 30 moves to
        // AMoAd1.
        string[] frames = Draw(adButton, 31);
        Assert.Equal("image AMoAd2 at (0, 0, 10, 10)", frames[0]);
        Assert.Equal("image AMoAd2 at (0, 0, 10, 10)", frames[29]);
        Assert.Equal("image AMoAd1 at (0, 0, 10, 10)", frames[30]);
        Assert.Equal("btnAMoAd_Click", adButton.methodName);

        kAnimationImageControl hint = new kAnimationImageControl("Games/Images/H1,Games/Images/H2;0,0,10,10;0.5", 1, Vector2.zero);
        // The animated image also starts on its second image, and once hidden it draws nothing.
        Assert.Equal("image H2 at (0, 0, 10, 10)", Draw(hint, 1)[0]);
        hint.hidden = true;
        Assert.Null(Draw(hint, 1)[0]);

        kSelectionImageControl rank = new kSelectionImageControl("Basecode/Images/Rank1,Basecode/Images/Rank2,Basecode/Images/Rank3;5,5,20,20", 1, Vector2.zero);
        // A selection image draws nothing until setIndex is called, and index 2 picks the third
        // image because indexes start at zero.
        Assert.Null(Draw(rank, 1)[0]);
        rank.setIndex(2);
        Assert.Equal("image Rank3 at (5, 5, 20, 20)", Draw(rank, 1)[0]);
        rank.hidden = true;
        Assert.Null(Draw(rank, 1)[0]);
    }

    [Fact]
    public void TouchHighlightsAndReleaseWithinTheGrownFrameCallsTheHandlerByName()
    {
        ClickScene scene = new ClickScene();
        // Index 1 is the button because the background was added first.
        kButtonControl button = (kButtonControl)scene.viewAtIndex(1);

        Assert.True(scene.TouchBegan(new Vector2(150, 150)));
        Assert.Equal(kControlState.Highlighted, button.state);
        // At x 329 the touch is 29 past the right edge at 300 but still Highlighted, so a release
        // there calls the handler once and resets the state to Normal.
        scene.TouchMoved(new Vector2(329, 150));
        Assert.Equal(kControlState.Highlighted, button.state);
        scene.TouchEnded(new Vector2(329, 150));

        Assert.Equal(1, scene.clicks);
        Assert.Equal(kControlState.Normal, button.state);
    }

    [Fact]
    public void TouchReleasedOutsideTheGrownFrameCallsNothing()
    {
        ClickScene scene = new ClickScene();
        kButtonControl button = (kButtonControl)scene.viewAtIndex(1);

        scene.TouchBegan(new Vector2(150, 150));
        // At x 331 the button turns OutOfBound, so the boundary lies between 29 and 31 pixels past
        // the edge.
        scene.TouchMoved(new Vector2(331, 150));
        Assert.Equal(kControlState.OutOfBound, button.state);
        scene.TouchEnded(new Vector2(331, 150));

        Assert.Equal(0, scene.clicks);
    }

    [Fact]
    public void HiddenControlsTakeNoTouch()
    {
        ClickScene scene = new ClickScene();
        // The hidden button ignores a touch that falls inside its frame.
        scene.viewAtIndex(1).hidden = true;

        scene.TouchBegan(new Vector2(150, 150));
        scene.TouchEnded(new Vector2(150, 150));

        Assert.Equal(0, scene.clicks);
    }

    [Fact]
    public void ViewTreeKeepsItsSubviewsInOrder()
    {
        kView root = new kView(new Rect(0, 0, 100, 100));
        kView first = new kView();
        kView second = new kView();
        kView outOfRange = new kView();

        root.addSubview(second);
        root.insertView(first, 0);
        // Index 5 is past the end of the two-item list, so the view is not added and indexOfView
        // returns -1 for it.
        root.insertView(outOfRange, 5);

        Assert.Equal(new[] { first, second }, root.subviews);
        Assert.Equal(1, root.indexOfView(second));
        Assert.Equal(-1, root.indexOfView(outOfRange));
        // Asking for an index past the end returns null instead of throwing.
        Assert.Null(root.viewAtIndex(2));
        // hitTest is checked against the root frame of 0 to 100 on each axis, so point (150, 50)
        // falls outside it.
        Assert.True(root.hitTest(new Vector2(50, 50)));
        root.removeViewAtIndex(0);
        root.removeView(second);
        Assert.False(root.hitTest(new Vector2(150, 50)));
    }

    [Fact]
    public void RespondsToSelectorFindsPublicMethodsByName()
    {
        ClickScene scene = new ClickScene();

        // The lookup finds btnOk_Click declared on ClickScene, and an unknown name gives false.
        Assert.True(scene.respondsToSelector("btnOk_Click"));
        Assert.False(scene.respondsToSelector("btnMissing_Click"));
    }
}
