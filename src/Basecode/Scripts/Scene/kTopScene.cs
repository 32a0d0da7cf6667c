/*
 * Top menu scene whose public _Click methods are the button handlers that kScene invokes by name,
 * each receiving the pressed control. The handlers route to kSceneManager's static scene switches
 * and to the shared kAdvManager for external screens and analytics events.
 */
using UnityEngine;

class kTopScene : kScene
{
    public kTopScene(string size) : base(size)
    {

    }

    public void setupSoundButton() {
        // Relies on the XML control order: the second control must be the sound switch, or the
        // cast throws.
        kSwitchButtonControl btn = (kSwitchButtonControl)_controls[1];
        btn.switchState(kSceneManager.GetSound());
    }

    public void btnSound_Click(kSwitchButtonControl sender) 
    {
        sender.switchState();  // need to call this line, because it change state buttons
        // Stores the toggled state so that setupSoundButton shows it the next time this screen is
        // built.
        kSceneManager.SetSound (sender.isOn);
    }
    
    public void btnGameSelection_Click(kButtonControl sender) 
    {
        kSceneManager.shareInstance().advManager.showGameSelection();
    }

    public void btnMrdAstaWall_Click(kButtonControl sender) 
    {
        kSceneManager.shareInstance().advManager.showMrdAstaWall();
    }
    
    public void btnManual_Click(kButtonControl sender) 
    {
        kSceneManager.ChangeManualScene();

        kAdvManager adv = kSceneManager.shareInstance().advManager;
        adv.GASendEvent(kGAViewType.top, kGALabelType.EventHowToID);
        adv.GASendView(kGAViewType.howto);
    }

    public void btnReview_Click(kButtonControl sender) 
    {
        kAdvManager adv = kSceneManager.shareInstance().advManager;

        // Show review web
        adv.showReview();
        
        // GA send event
        adv.GASendEvent(kGAViewType.top, kGALabelType.EventReviewID);
    }
    
    public void btnTwitter_Click(kButtonControl sender) 
    {
        kAdvManager adv = kSceneManager.shareInstance().advManager;

        adv.showTwitter();
        
        // GA send
        adv.GASendEvent(kGAViewType.top, kGALabelType.EventTwitterID);
    }
    
    public void btnPlayGame_Click(kButtonControl sender) 
    {
        // ShowScene hides the ads, sends the top-to-play analytics event and starts loading the
        // level.
        kSceneManager.ChangeGameScene();
    }

    public void btnLeaderboard_Click(kButtonControl sender) 
    {
        kAdvManager adv = kSceneManager.shareInstance().advManager;

        adv.showLeaderboard();

        //GA
        adv.GASendEvent(kGAViewType.top, kGALabelType.EventLeaderBoard);
        adv.GASendView(kGAViewType.ranking);
    }
    
    public void btnMiberixGame_Click(kButtonControl sender) 
    {
        kAdvManager adv = kSceneManager.shareInstance().advManager;

        adv.showMiberixGame();
        
        // GA
        adv.GASendEvent(kGAViewType.top, kGALabelType.EventMiberixID);
        adv.GASendView(kGAViewType.miberixgames);
    }

    public void btnGamefeat_Click(kButtonControl sender) 
    {
        kSceneManager.shareInstance().advManager.showGameFeat();
    }
}
