/*
 * Continue screen offering a retry paid with a gem, or a skip to the result screen. setup shows
 * the current gem count. The retry handler spends one gem and restarts the game scene. The skip
 * handler reads the stored distance as the score, clears the continue flag and stored motion
 * values, and opens the result screen.
 */
using UnityEngine;

public class kContinueScene : kScene
{
    public kContinueScene(string size) : base(size)
    {
    }

    /// <summary>
    /// Assumes the control at index 1 is a kLabelControl; the cast throws otherwise.
    /// </summary>
    public void setup()
    {
        ((kLabelControl)_controls[1]).text = "" + kCommon.getGem();
    }


    public void btnContinueRetry_Click(kButtonControl sender)
    {
        //リトライ
        kCommon.addGem(-1);
        // One gem is deducted before the game scene is entered again.
        kSceneManager.ChangeGameScene();
    }

    public void btnContinueSkip_Click(kButtonControl sender)
    {
        //リザルト
        int score = (int)PlayerPrefs.GetFloat("kDistance");
        
        //コンティニューフラグを無効
        PlayerPrefs.SetInt("kIsContinue", 0);
        
        //カメラ用の速度
        PlayerPrefs.SetFloat("kVelocity", 0.0f);
        //距離
        PlayerPrefs.SetFloat("kDistance", 0.0f);
        //次の距離District
        PlayerPrefs.SetFloat("kNextDistance", 0.0f);
        
        // The score was read before the keys were zeroed and was truncated from the float, so a
        // distance of 123.9 reaches the result screen as 123.
        kSceneManager.ChangeResultScene(score);
        
    }


    //------------------------------
    //広告ボタン
    //------------------------------
    public void btnAMoAd_Click(kControl sender)
    {
        // Opens the same Java game-selection screen as the result screen's ad button.
        kSceneManager.shareInstance().advManager.showGameSelection();
    }    
}
