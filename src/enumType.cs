/// <summary>
/// kScene のタイプ.
/// </summary>
public enum kSceneType
{
    /// <summary>
    /// Members count up from 0 in order, so inserting one renumbers every later member.
    /// </summary>
    Scene = 0,
    TopScene, 
    GameScene,
    ResultScene,
    ManualScene,
    ContinueScene,
    
    StopScene
}

/// <summary>
/// kControl の状態.
/// </summary>
public enum kControlState
{
    Normal = 0,
    Highlighted,
    OutOfBound
}

//---------------------------------------------
// GAタイプ.
//---------------------------------------------

/// <summary>
/// GA - View のタイプ.
/// </summary>
public enum kGAViewType
{
    top = 0, 
    howto, 
    info, 
    ranking, 
    miberixgames, 
    play, 
    result, 
    splash, 
    ads
}

/// <summary>
/// GA - event label のタイプ.
/// </summary>
public enum kGALabelType
{
    /// <summary>
    /// Appending new labels at the end keeps existing numeric values unchanged.
    /// </summary>
    AdsNendID = 0, 
    AdsIconID, 
    EventGameFeat, 
    EventBead, 
    EventPlayID, 
    EventRankingID, 
    EventHowToID, 
    EventInfoID, 
    EventMiberixID, 
    EventTwitterID, 
    EventReviewID, 
    EventReplayID, 
    EventTopID, 
    EventBackID,
    EventLeaderBoard
}
