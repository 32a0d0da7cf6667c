/*
 * Static helpers that parse comma-separated layout strings into vectors, sizes, rects and colors.
 * They also darken textures for a pressed look and read and write the best score and gem count in
 * PlayerPrefs.
 */
using UnityEngine;

using System;
using System.Text;

class kCommon
{
    /// <summary>
    /// 50/255, about 0.196, subtracted from each RGB channel by createHighlight.
    /// </summary>
    private static float offsetColor = 50f / 255;

    /// <summary>
    /// コンストラクタ.
    /// </summary>
    public kCommon()
    {
    }

    // 座標文字入力する.
    // string type帰る.
    // 文字形式：　** , **
    public static Vector2 convertPosition(string strPos)
    {
        return convertPosition(strPos, 1);
    }

    public static Vector2 convertPosition(string strPos, float scale)
    {
        // Expects exactly "x,y"; for example, "10,20" with scale 1.5 gives (15,30). Any other part
        // count throws ArgumentException, and non-numeric parts make float.Parse throw.
        string[] posArr = strPos.Split(',');

        if (posArr.Length != 2)
        {
            throw new ArgumentException("String input must be \"**,**\"");
        }

        return new Vector2()
        {
            x = float.Parse(posArr[0]) * scale,
            y = float.Parse(posArr[1]) * scale
        };
    }

    public static kSize convertSize(string strSize)
    {
        return convertSize(strSize, 1);
    }

    public static kSize convertSize(string strSize, float scale)
    {
        string[] posArr = strSize.Split(',');

        if (posArr.Length != 2)
        {
            throw new ArgumentException("String input must be \"**,**\"");
        }
        kSize size = new kSize();

        // Only the first part is checked: "*,anything" gives the full screen size, ignoring scale
        // and the second part.
        if (posArr[0] == "*")
        {
            size.width = Screen.width;
            size.height = Screen.height;
        }
        else
        {
            size.width = float.Parse(posArr[0]) * scale;
            size.height = float.Parse(posArr[1]) * scale;
        }
        return size;
    }
    // 座標文字入力する.
    // Rect type帰る.
    // 文字形式：　**,**,**,**
    public static Rect convertFrame(string rect)
    {
        return convertFrame(rect, 1, Vector2.zero);
    }

    public static Rect convertFrame(string rect, float scale, Vector2 offset)
    {
        string[] rectArr = rect.Split(',');
        Rect r = new Rect();
        // Any part count other than four returns an all-zero Rect rather than an error.
        if (rectArr.Length == 4)
        {
            // The offset moves the position only. For example, "10,20,100,50" with scale 2 and
            // offset (5,-36) gives x 25, y 4, width 200 and height 100. A "*" width or height
            // takes the unscaled screen size.
            r.x = float.Parse(rectArr[0]) * scale + offset.x;
            r.y = float.Parse(rectArr[1]) * scale + offset.y;
            if (rectArr[2] == "*")
            {
                r.width = Screen.width;
            }
            else
            {
                r.width = float.Parse(rectArr[2]) * scale;
            }
            if (rectArr[3] == "*")
            {
                r.height = Screen.height;
            }
            else
            {
                r.height = float.Parse(rectArr[3]) * scale;
            }
        }
        return r;
    }

    public static Rect fullScreen(Vector2 offset) {
        // Grows the rect by twice the absolute offset, so a negative centring offset from kScene
        // still covers the screen; for example, offset (0,-36) on a 1080-high screen gives y -36
        // and height 1152.
        return new Rect()
        {
            x = offset.x,
            y = offset.y,
            width = Screen.width + Mathf.Abs(offset.x * 2.0f),
            height = Screen.height + Mathf.Abs(offset.y * 2.0f)
        };
    }


    /// <summary>
    /// 明るい画象を作る.
    /// </summary>
    public static Texture2D createHighlight(Texture2D input)
    {
        // Works on a copy and darkens every mip level; GetPixels and SetPixels need the texture to
        // be readable.
        Texture2D output = (Texture2D) Texture2D.Instantiate(input);
        
        int mipMap = input.mipmapCount;
        for (int i = 0; i < mipMap; i++)
        {
            Color[] pixels = output.GetPixels(i);
            int count = pixels.Length;
            for (int j = 0; j < count; j++)
            {
                pixels[j].r -= offsetColor;
                pixels[j].b -= offsetColor;
                pixels[j].g -= offsetColor;
            }
            output.SetPixels(pixels, i);
        }
        
        output.Apply();
        return output;
    }

    // 色情報を読み込む
    /// <summary>
    /// 色情報を読み込む.
    /// </summary>
    public static Color convertColor(string data)
    {
        string[] pColor = data.Split(',');
        // Expects four floats r,g,b,a, such as "1,0.5,0,1"; fewer parts throw
        // IndexOutOfRangeException.
        return new Color(float.Parse(pColor[0]), float.Parse(pColor[1]), float.Parse(pColor[2]), float.Parse(pColor[3]));
    }

    /// <summary>
    /// ベストスコアを取る.
    /// </summary>
    public static int getBestScore()
    {
        // ベストスコアを取る           
        return PlayerPrefs.GetInt("score");
    }

    /// <summary>
    /// ベストスコアを保存する.
    /// </summary>
    public static void saveBestScore(int score)
    {
        //今回倍スコアをアルゴリズムで確認する。
        if (PlayerPrefs.GetInt("score") < score)
        {
            // Only a higher score replaces the stored best; a missing key reads as 0.
            PlayerPrefs.SetInt("score", score);
        }
    }

    public static int getGem()
    {
        return PlayerPrefs.GetInt("kGem");
    }

    public static void addGem(int nGem)
    {
        // A missing kGem key reads as 0 before nGem is added.
        int kGem = PlayerPrefs.GetInt("kGem");

        kGem += nGem;

        PlayerPrefs.SetInt("kGem", kGem);
    }

    // Convert position scene to position GUI
    public static Vector3 convertGUIPosition(float x, float y)
    {
        float screenW = Screen.width;
        float screenH = Screen.height;
        Vector3 result = Vector3.zero;

        // Maps pixel coordinates to 0–1 screen fractions with y flipped; for example, (960,270) on
        // a 1920x1080 screen gives (0.5,0.75,0).
        result.x = x / screenW;
        result.y = 1f - y / screenH;

        return result;
    }

    public static string DecodeFromUtf8(string str)
    {
        // Treats each char as one byte, keeping only its low 8 bits, then decodes that byte
        // sequence as UTF-8.
        int byteCount = str.Length;
        byte[] bytes = new byte[byteCount];
        
        for(int i = 0; i < byteCount; i++) {
            bytes[i] = (byte)str[i];
        }
        
        return Encoding.UTF8.GetString(bytes, 0, byteCount);        
    }
}
