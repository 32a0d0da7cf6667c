/*
 * Result screen showing the run's distance, the best score and a rank image, with buttons to
 * restart, return to the top, share, and open ad pages. Creating it reports a result view through
 * the ad manager, so kSceneManager's instance and its advManager must exist first. setScore fills
 * labels 1 and 2 and picks image 3 by distance, and the share handlers reuse the stored score.
 */
using UnityEngine;

class kResultScene : kScene
{
    /// <summary>
    /// Kept for the share handlers; it stays zero until setScore runs.
    /// </summary>
    private int _score;

    public kResultScene(string size):base(size)
    {
        kAdvManager advManager = kSceneManager.shareInstance().advManager;
        advManager.GASendView(kGAViewType.result);

    }

    public void setScore(int score)
    {
        _score = score;
        ((kLabelControl)_controls[1]).text = score.ToString() + "m";
        ((kLabelControl)_controls[2]).text = "Best: " + kCommon.getBestScore() + "m";
        // Each 100 m moves the image one index higher, capped at 4: 250 selects index 2, 450
        // selects 4, and negative scores select 0.
        kSelectionImageControl image = (kSelectionImageControl)_controls[3];
        if (_score < 100)
        {
            image.setIndex(0);
        }
        else if (_score < 200)
        {
            image.setIndex(1);
        }
        else if (_score < 300)
        {
            image.setIndex(2);
        }
        else if (_score < 400)
        {
            image.setIndex(3);
        }
        else
        {
            image.setIndex(4);
        }

    }

    public void btnRestart_Click(kButtonControl sender)
    {
        kSceneManager.ChangeGameScene();
    }


    public void btnTop_Click(kButtonControl sender)
    {
        kSceneManager.ChangeTopScene();
        kAdvManager advManager = kSceneManager.shareInstance().advManager;
        // Records the button as an event on the result view, then reports a view of the top
        // screen.
        advManager.GASendEvent(kGAViewType.result, kGALabelType.EventTopID);
        advManager.GASendView(kGAViewType.top);
        
    }

    public void btnGamefeat_Click(kButtonControl sender)
    {
        kSceneManager.shareInstance().advManager.showGameFeat();
    }

    public void btnMiberixGame_Click(kButtonControl sender)
    {
        kAdvManager advManager = kSceneManager.shareInstance().advManager;
        advManager.showMiberixGame();
        advManager.GASendEvent(kGAViewType.result, kGALabelType.EventMiberixID);
        advManager.GASendView(kGAViewType.miberixgames);
    }

    public void btnTwitter_Click(kButtonControl sender)
    {
        kAdvManager advManager = kSceneManager.shareInstance().advManager;
        advManager.showTwitter(_score);
        // The event is sent after the share request, using the result view as its category.
        advManager.GASendEvent(kGAViewType.result, kGALabelType.EventTwitterID);
    }

    public void btnLine_Click(kButtonControl sender)
    {
        // Unlike the Twitter share, this sends no analytics event.
        kSceneManager.shareInstance().advManager.showLine(_score);
    }

    //------------------------------
    //広告ボタン
    //------------------------------
    public void btnAMoAd_Click(kControl sender)
    {
        kSceneManager.shareInstance().advManager.showGameSelection();
    }
}
