/*
 * A singleton MonoBehaviour that forwards advertising, sharing, ranking and analytics requests to
 * a Java controller class on Android. Awake keeps the first instance across scene loads and
 * destroys any later duplicates. Start initializes the Java side with the tracking ID and shows
 * the ad ID text. The hide, show and send methods each look up the current Unity activity and call
 * one static Java method with it, plus any text or indices; on other platforms they do nothing.
 * Share text is assembled from serialized title, hashtag and message fields.
 */
using UnityEngine;

public class kAdvManager : MonoBehaviour
{
    //管理用インスタンス
    private static kAdvManager s_Instance = null;
    
    /// <summary>
    /// Read in Awake, so every platform check depends on Awake having run.
    /// </summary>
    private RuntimePlatform _platform;
    
    //GAトラッキングＩＤ
    [SerializeField] private string _kTrackingID;
    
    //ツイート用情報
    [SerializeField] private string _kGameTitle;
    /// <summary>
    /// The hashtag appears after "#" in both share texts and again as the link's query value.
    /// </summary>
    [SerializeField] private string _kHashTag;
    /// <summary>
    /// _twitter1, _pointUnit and _twitter2 wrap the score as title + _twitter1 + score + _pointUnit
    /// + _twitter2.
    /// </summary>
    [SerializeField] private string _twitter1;
    [SerializeField] private string _pointUnit;
    [SerializeField] private string _twitter2;
    
	//---------------------------------------------------
    //管理用インスタンス取得
    //---------------------------------------------------
    public static kAdvManager shareInstance()
    {
        // Returns the instance kept by Awake; it is null until a kAdvManager has awoken.
        return s_Instance;
    }

	//---------------------------------------------------
    //Awake
    //---------------------------------------------------
    public void Awake()
    {
        // A second manager destroys its own GameObject, so only the first one, kept across scene
        // loads, is ever returned.
        if (s_Instance == null) {
            s_Instance = this;
            DontDestroyOnLoad(gameObject) ;
        }
        else {
            Destroy(gameObject) ;
        }
		
		// Set even on a duplicate, since Destroy takes effect only at the end of the frame.
		_platform = Application.platform;
    }

    //---------------------------------------------------
    //OnDestroy
    //---------------------------------------------------
    public void OnDestroy()
    {
        if(Application.isEditor){
			return;
		}
		
    }

    //---------------------------------------------------
    //Start
    //---------------------------------------------------
    public void Start()
    {
    	if(Application.isEditor){
			return;
		}

		if(_platform == RuntimePlatform.Android){
	
			  // The Java class is found by name. The activity comes from
			  // UnityPlayer.currentActivity and is the first argument of every Java call in this
			  // class.
			  AndroidJavaClass kAdvController = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
			  AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			  AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			  
			  // Starts the Java side with the serialized tracking ID, then shows the ad ID text at
			  // once through the same call that showAIDText makes.
			  kAdvController.CallStatic("kAdvManagerStart", jo,_kTrackingID);
			  		
			  kAdvController.CallStatic("kAdvManager_ShowAIDText", jo);
		}

    }

    //---------------------------------------------------
    //hideAll
    //---------------------------------------------------
    public void hideAll()
    {
    	if(_platform == RuntimePlatform.Android){
    	
    		AndroidJavaClass kAdvController = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
		    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			// The activity is the only argument; the Java method decides what to hide.
			kAdvController.CallStatic("kAdvManager_HideAll",jo);
		}
    }
    
    //---------------------------------------------------
    //表示処理
    //---------------------------------------------------
    public void showAdvTopScene()
    {
	    // The top, game, result and manual screens each map to their own Java method name; only
	    // that name differs between these methods.
	    if(_platform == RuntimePlatform.Android){
		    AndroidJavaClass kAdvController = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
		    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			kAdvController.CallStatic("kAdvManager_ShowAdvTop",jo);
		}

    }
    
    public void showAdvGameScene()
    {
	    if(_platform == RuntimePlatform.Android){
		    AndroidJavaClass kAdvController = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
		    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			kAdvController.CallStatic("kAdvManager_ShowAdvPlay",jo);
		}

    }

    public void showAdvResultScene()
    {
	    if(_platform == RuntimePlatform.Android){
		    AndroidJavaClass kAdvController = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
		    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			kAdvController.CallStatic("kAdvManager_ShowAdvResult",jo);
		}

    }
    
    
    public void showAdvManualScene()
    {
	    if(_platform == RuntimePlatform.Android){
		    AndroidJavaClass kAdvController = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
		    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			kAdvController.CallStatic("kAdvManager_ShowAdvManual",jo);
		}

    }

    public void showAdvContinueScene()
    {
	    if(_platform == RuntimePlatform.Android){
		    AndroidJavaClass kAdvController = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
		    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			// Uses the continue method name, which has no "Adv" part, unlike the other screen
			// calls.
			kAdvController.CallStatic("kAdvManager_ShowContinue",jo);
		}

    }
    
    public void showGameFeat()
    {
	    if(_platform == RuntimePlatform.Android){
		    AndroidJavaClass kAdvController = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
		    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			kAdvController.CallStatic("kAdvManager_ShowGamefeat",jo);
		}

    }
    
    public void showReview()
    {
	    if(_platform == RuntimePlatform.Android){
		    AndroidJavaClass kAdvController = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
		    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			kAdvController.CallStatic("kAdvManager_ShowReview",jo);
		}

    }
    
    public void showExitPostUp()
    {
	    if(_platform == RuntimePlatform.Android){
		    AndroidJavaClass kAdvController = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
		    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			kAdvController.CallStatic("kAdvManager_ShowExitPostUp",jo);
		}

    }
    
    public void showTwitter()
    {
	    if(_platform == RuntimePlatform.Android){
		    AndroidJavaClass kAdvController = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
		    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			// Share text without a score is the title, then "#" and the hashtag, then a fixed
			// link. No space is placed between the title and "#", so title "Run" and hashtag "run"
			// start the text as "Run#run".
			string str = _kGameTitle + "#"+ _kHashTag +" http://games.example/adlink/?t=" + _kHashTag;
			kAdvController.CallStatic("kAdvManager_ShowTwitter",jo,str);
		}
    }
    
    public void showTwitter(int score)
    {
	    if(_platform == RuntimePlatform.Android){
		    AndroidJavaClass kAdvController = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
		    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			// The score is appended as decimal text. With score 250 and _pointUnit "m", the middle
			// of the text reads _twitter1 + "250m" + _twitter2.
			string str = _kGameTitle + _twitter1 + score + _pointUnit + _twitter2 + "#" + _kHashTag +" http://games.example/adlink/?t=" + _kHashTag;
			kAdvController.CallStatic("kAdvManager_ShowTwitter",jo,str);
		}
    }
    
    public void showLine(int score)
    {
	    if(_platform == RuntimePlatform.Android){
		    AndroidJavaClass kAdvController = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
		    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			// Builds exactly the same text as the scored Twitter share, but hands it to the LINE
			// Java method.
			string str = _kGameTitle + _twitter1 + score + _pointUnit + _twitter2 + "#" + _kHashTag +" http://games.example/adlink/?t=" + _kHashTag;
			kAdvController.CallStatic("kAdvManager_ShowLine",jo,str);
		}
    }
    
    public void showMiberixGame()
    {
	    if(_platform == RuntimePlatform.Android){
		    AndroidJavaClass kAdvController = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
		    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			kAdvController.CallStatic("kAdvManager_ShowMiberixGame",jo);
		}
    }
    
    public void showLeaderboard()
    {
	    if(_platform == RuntimePlatform.Android){
		    AndroidJavaClass kAdvController = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
		    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			kAdvController.CallStatic("kAdvManager_ShowLeaderboard",jo);
		}
    }
    
    //------------------------------
    //アドバルーンランキング送信
    //------------------------------
    public void sendScore(int score)
    {
	    if(_platform == RuntimePlatform.Android){
		    AndroidJavaClass kAdvController = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
		    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			// The score is passed to Java as an int argument after the activity.
			kAdvController.CallStatic("kAdvManager_SendScore",jo,score);
		}
    }
    
    //------------------------------
    //メルダスアー壁　表示
    //------------------------------
    public void showMrdAstaWall()
    {
	    if(_platform == RuntimePlatform.Android){
		    AndroidJavaClass kAdvController = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
		    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			kAdvController.CallStatic("kAdvManager_ShowMrdAstaWall",jo);
		}
    }
    
    public void showGameSelection()
    {
	    if(_platform == RuntimePlatform.Android){
			AndroidJavaClass kAdvController = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
		    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			// Both the continue and result screens' ad buttons call this.
			kAdvController.CallStatic("kAdvManager_ShowGameSelection",jo);
		}
    }
    
    //------------------------------
    //アドバルーン広告ＩＤ表示
    //------------------------------
    public void showAIDText()
    {
	    if(_platform == RuntimePlatform.Android){
			AndroidJavaClass kAdvController = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
		    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			// This is the same Java call Start makes after initialization, so the ID text can be
			// shown again later.
			kAdvController.CallStatic("kAdvManager_ShowAIDText",jo);
		}
    }
    
    //------------------------------
    //ビューをトラッキング送信に自分の画面を送る
    //------------------------------
    public void GASendView(kGAViewType index)
    {
	    if(_platform == RuntimePlatform.Android){
		    AndroidJavaClass kAdvController = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
		    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			// The enum is sent as its underlying int, so renumbering kGAViewType changes which
			// view is reported.
			kAdvController.CallStatic("kAdvManager_SendViewWithIndex",jo,(int)index);
		}
    }
    
    //------------------------------
    //イベントトラッキングを送る
    //------------------------------
    public void GASendEvent(kGAViewType idxCategory,kGALabelType idxLabel)
    {
	    if(_platform == RuntimePlatform.Android){
		    AndroidJavaClass kAdvController = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
		    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			// Category and label enums are both sent as ints, in that order.
			kAdvController.CallStatic("kAdvManager_SendEventWithIndex",jo,(int)idxCategory,(int)idxLabel);
		}
    }
    
}
