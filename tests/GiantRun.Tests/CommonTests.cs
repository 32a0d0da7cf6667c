/*
 * These tests call the kCommon helpers directly. They cover parsing comma-separated positions,
 * sizes, frames and colors with a scale and an offset, sizes of "*" that take the screen, the
 * screen rectangle grown by an offset, a darkened highlight texture, the best score and gem totals
 * in PlayerPrefs, GUI points as screen fractions, and UTF-8 decoding.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// kCommon.
public class CommonTests
{
    [Fact]
    public void ParsesPositionsSizesFramesAndColors()
    {
        Assert.Equal(new Vector3(20, 40, 0), (Vector3)kCommon.convertPosition("10,20", 2));
        kSize size = kCommon.convertSize("3,4", 2);
        Assert.Equal(new[] { 6f, 8f }, new[] { size.width, size.height });
        // Scale first, then offset on the position only: x 1·2+5=7, y 2·2+5=9, width 3·2=6, height
        // 4·2=8.
        Assert.Equal(new Rect(7, 9, 6, 8), kCommon.convertFrame("1,2,3,4", 2, new Vector2(5, 5)));
        Color color = kCommon.convertColor("1,0.5,0,1");
        Assert.Equal(new[] { 1f, 0.5f, 0f, 1f }, new[] { color.r, color.g, color.b, color.a });
    }

    [Fact]
    public void StarSizesTakeTheScreen()
    {
        kSize size = kCommon.convertSize("*,*");
        Assert.Equal(new[] { 1280f, 768f }, new[] { size.width, size.height });
        // "*" takes the stub's screen size of 1280 by 768.
        Assert.Equal(new Rect(1, 2, 1280, 768), kCommon.convertFrame("1,2,*,*"));
    }

    [Fact]
    public void BadFormatsAreRefusedOrLeftEmpty()
    {
        Assert.Throws<ArgumentException>(() => kCommon.convertPosition("10"));
        Assert.Throws<ArgumentException>(() => kCommon.convertSize("1,2,3"));
        // A malformed frame gives an empty Rect, while a bad position or size throws.
        Assert.Equal(new Rect(), kCommon.convertFrame("1,2,3"));
    }

    [Fact]
    public void FullScreenGrowsByTheOffsetOnBothSides()
    {
        // An offset of (-10, -20) moves the origin and adds it twice to each side: 1280+20=1300
        // and 768+40=808.
        Assert.Equal(new Rect(-10, -20, 1300, 808), kCommon.fullScreen(new Vector2(-10, -20)));
    }

    [Fact]
    public void HighlightIsADarkerCopy()
    {
        Texture2D image = (Texture2D)Resources.Load("Games/Images/1");

        Texture2D highlight = kCommon.createHighlight(image);

        Color pixel = highlight.GetPixels(0)[0];
        Assert.Equal(1f - 50f / 255, pixel.r, 5);
        Assert.Equal(1f - 50f / 255, pixel.b, 5);
        Assert.Equal(1f, pixel.a);
        // The source's first pixel is read after the call and must still have green 1.
        Assert.Equal(1f, image.GetPixels(0)[0].g);
    }

    [Fact]
    public void BestScoreIsKeptOnlyWhenHigherAndGemsAddUp()
    {
        PlayerPrefs.Open(Path.GetTempFileName());

        kCommon.saveBestScore(50);
        // A lower score of 30 after 50 leaves 50 stored.
        kCommon.saveBestScore(30);
        Assert.Equal(50, kCommon.getBestScore());
        kCommon.saveBestScore(70);
        Assert.Equal(70, kCommon.getBestScore());

        kCommon.addGem(2);
        // A negative amount subtracts: 2 + (−1) = 1.
        kCommon.addGem(-1);
        Assert.Equal(1, kCommon.getGem());
    }

    [Fact]
    public void GuiPositionIsAFractionOfTheScreenFromTheTop()
    {
        // 640/1280 = 0.5, and y is measured from the top: 1 − 192/768 = 0.75.
        Assert.Equal(new Vector3(0.5f, 0.75f, 0), kCommon.convertGUIPosition(640, 192));
    }

    [Fact]
    public void DecodesUtf8BytesHeldAsChars()
    {
        // Each char holds one byte, and the six bytes make two three-byte UTF-8 characters.
        Assert.Equal("ジャ", kCommon.DecodeFromUtf8("\u00e3\u0082\u00b8\u00e3\u0083\u00a3"));
    }
}
