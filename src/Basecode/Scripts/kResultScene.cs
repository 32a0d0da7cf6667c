using UnityEngine;

class kResultScene : kScene
{
    private int _score;

    public kResultScene(string size):base(size)
    {
        kAdvManager _advManager = kSceneManager.shareInstanse().advManager;
        _advManager.GASendView(kGAViewType.result);

    }

    public void setScore(int score)
    {
        _score = score;
        ((kLabelControl)_controls[1]).text = score.ToString() + "m";
        ((kLabelControl)_controls[2]).text = "Best: " + kCommon.getBestScore() + "m";
        kSelectionImageControl image = ((kSelectionImageControl)_controls[3]);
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
        kAdvManager _advManager = kSceneManager.shareInstanse().advManager;
        _advManager.GASendEvent(kGAViewType.result, kGALabelType.EventTopID);
        _advManager.GASendView(kGAViewType.top);
        
    }

    public void btnGamefeat_Click(kButtonControl sender)
    {
        kSceneManager.shareInstanse().advManager.showGameFeat();
    }

    public void btnMiberixGame_Click(kButtonControl sender)
    {
        kAdvManager _advManager = kSceneManager.shareInstanse().advManager;
        _advManager.showMiberixGame();
        _advManager.GASendEvent(kGAViewType.result, kGALabelType.EventMiberixID);
        _advManager.GASendView(kGAViewType.miberixgames);
    }

    public void btnTwitter_Click(kButtonControl sender)
    {
        kAdvManager _advManager = kSceneManager.shareInstanse().advManager;
        _advManager.showTwitter(_score);
        _advManager.GASendEvent(kGAViewType.result, kGALabelType.EventTwitterID);
    }

    public void btnLine_Click(kButtonControl sender)
    {
        kSceneManager.shareInstanse().advManager.showLine(_score);
    }

    //------------------------------
    //広告ボタン
    //------------------------------
    public void btnAMoAd_Click(kControl sender)
    {
        kSceneManager.shareInstanse().advManager.showGameSelection();
    }
}
