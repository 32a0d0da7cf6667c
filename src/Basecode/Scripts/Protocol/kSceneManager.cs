/*
 * A single persistent MonoBehaviour that owns the current kScene, feeds it pointer input each
 * frame, draws it in OnGUI and switches between screens. Awake keeps the first instance in
 * s_Instance and destroys later copies, and the static helpers all route through that instance.
 * ShowScene clears the other GameObjects for most transitions and hides or shows ads through
 * kAdvManager. It then either builds the game scene in code and loads the level additively, or
 * builds a menu scene from an XML text resource whose controls are created by reflection. The
 * continue and result flows store run values in PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;

public class kSceneManager : MonoBehaviour 
{
    /// <summary>
    /// Set by the first Awake. The static helpers use it without a null check, so they throw
    /// NullReferenceException if called before that.
    /// </summary>
    private static kSceneManager s_Instance = null;
    [SerializeField]
    private kAdvManager _advManager;

    private int _score;
    private bool _isTouchDevice;
    /// <summary>
    /// Start overwrites any value set in the inspector with false.
    /// </summary>
    public bool _isSoundOn;
    private Vector2 _lastTouchPos;

    // Scene type.
    private kSceneType _lastSceneType;
    private kSceneType _currSceneType;
    private kScene _currScene;
    
    /// <summary>
    /// Screen height used to flip input y from Unity's bottom-up space into the top-down GUI space
    /// that scenes hit-test in.
    /// </summary>
    private float _heightScreen;

    public static bool GetSound() {
        return s_Instance.isSoundOn;
    }

    public static void SetSound(bool isOn) {
        s_Instance._isSoundOn = isOn;
    }

    public static kSceneManager shareInstance() {
        return s_Instance;
    }

    public static void ChangeTopScene() {
        s_Instance.ShowScene(kSceneType.TopScene);
    }

    public static void ChangeResultScene(int score) {
        s_Instance.ShowResultScene(score); 
    }

    public static void ChangeGameScene() {
        s_Instance.ShowScene(kSceneType.GameScene);
    }

    public static void ChangeManualScene() {
        s_Instance.ShowScene(kSceneType.ManualScene);
    }

    /// <summary>
    /// Continuing needs at least one gem. With gems, the run's velocity and distances are stored,
    /// kIsContinue is set to 1 and the continue screen is shown. Without gems, those keys are
    /// zeroed and the result screen gets the distance, truncated to int, as the score.
    /// </summary>
    public static void ChangeContinueScene(float velocity, float distance, float nextDistance) {
        if (kCommon.getGem() > 0) {
            PlayerPrefs.SetFloat("kVelocity", velocity);
            PlayerPrefs.SetFloat("kDistance", distance);
            PlayerPrefs.SetFloat("kNextDistance", nextDistance);
            PlayerPrefs.SetInt("kIsContinue", 1);
            s_Instance.ShowScene(kSceneType.ContinueScene);
        }
        else {
            PlayerPrefs.SetFloat("kVelocity", 0);
            PlayerPrefs.SetFloat("kDistance", 0);
            PlayerPrefs.SetFloat("kNextDistance", 0);
            PlayerPrefs.SetInt("kIsContinue", 0);
            s_Instance.ShowResultScene((int)distance);
        }
    }
    
    public static kScene GetCurrentScene() {
        return s_Instance._currScene;
    }
    
    public bool isSoundOn {
        get {
            return _isSoundOn;
        }
    }

    public kAdvManager advManager {
        get {
            return _advManager;
        }
    }

    // This method use to setting root height screen to HandleMouse
    public void setHeightScreen(string strH) {
        Debug.Log("Taro - setHeightScreen " + strH);
        // int.Parse throws FormatException for text that is not an integer, such as "768.5".
        _heightScreen = int.Parse(strH);
    }

    // ---------------------------------------------
    public void Awake() {
        // Mobile players read touches; every other platform reads the left mouse button in Update.
        if ((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer))
        {
            _isTouchDevice = true;
        }
        else {
            _isTouchDevice = false;
        }
        
        // The first instance survives level loads; any later copy, for example from reloading a
        // level that contains one, destroys its own GameObject.
        if (s_Instance == null) {
            s_Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else {
            Destroy(gameObject);
        }
    }
    
    public void Start() {
        // The flip height starts as the screen height; setHeightScreen can replace it later.
        _heightScreen = Screen.height;
        if (Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown)
        {
            _heightScreen = Screen.height;
        }
        else {
            _heightScreen = Screen.height;
        }

        _isSoundOn = false;

        // Both start as the placeholder Scene type, so the first ShowScene sees no earlier
        // GameScene and clears the hierarchy.
        _lastSceneType = _currSceneType = kSceneType.Scene;
        // send GA
        _advManager.GASendView(kGAViewType.top);
        
        // First time access this game display TopScene
        s_Instance.ShowScene(kSceneType.TopScene);
    }

    public void Update() {
        if (_isTouchDevice) 
        {
            // Only the first touch is used, and phases other than Began, Moved and Ended are
            // ignored.
            if (Input.touchCount != 0) {
                // Example of the flip below: on a 768-high screen, a touch at y=700 becomes 68.
                Vector2 point = Input.GetTouch(0).position;
                // 左下から右下へ座標を取る
                point.y = _heightScreen - point.y;
                TouchPhase phase = Input.GetTouch(0).phase;
                if (phase == TouchPhase.Moved) {
                    _currScene.TouchMoved(point);
                    _lastTouchPos = point;
                }
                else if (phase == TouchPhase.Began) {
                    _currScene.TouchBegan(point);
                    _lastTouchPos = point;
                }
                else if (phase == TouchPhase.Ended) {
                    _currScene.TouchEnded(point);
                    _lastTouchPos = point;
                }
            }
        }
        else 
        {
            Vector2 point = Input.mousePosition;
            // 左下から右下へ座標を取る
            point.y = _heightScreen - point.y;
            if (Input.GetMouseButtonDown(0))
            {
                _currScene.TouchBegan(point);
                _lastTouchPos = point;
            } 
            else if (Input.GetMouseButtonUp(0)) 
            {
                _currScene.TouchEnded(point);
                _lastTouchPos = point;
            } 
            else if (Input.GetMouseButton(0))
            {
                // Mouse move events are sent only while the button is held and the position has
                // changed since the last event.
                if(_lastTouchPos.x != point.x || _lastTouchPos.y != point.y)
                {
                    _currScene.TouchMoved(point);
                    _lastTouchPos = point;
                }
            }
        }

        // Check press Back on device
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // Escape shows an exit ad on the top screen and returns to the top screen from the
            // result screen; on other screens it does nothing.
            if (_currSceneType == kSceneType.TopScene) {
                // Exit game ads
                _advManager.showExitPostUp();
            }
            else if (_currSceneType == kSceneType.ResultScene) {
                ShowScene(kSceneType.TopScene);
            }
        }
    }

    public void OnGUI() {
        if (_currScene != null) 
        {
            _currScene.render();
        }
    }

    // scene show method ------ //
    /// <summary>
    /// Scene画面表示のmethod.
    /// </summary>
    public void ShowScene(kSceneType sceneType) 
    {
        // Need to clear the GameObjects
        if (sceneType != kSceneType.ContinueScene && _lastSceneType != kSceneType.GameScene) {
            // At this point _lastSceneType still holds the screen before the current one. For
            // example, after Game then Continue it is Game, so going back to Game keeps the
            // level's objects alive for LoadGameScene to resume.
            DefaultScene();
        }

        _advManager.hideAll();

        // These must be updated before the branches below, which read both values for analytics
        // and loading.
        _lastSceneType = _currSceneType;
        _currSceneType = sceneType;

        if (_currSceneType == kSceneType.GameScene) 
        {
            // Add Adv
            _advManager.showAdvGameScene();

            // Activity
            StartCoroutine(LoadGameScene());

            // GA
            if (_lastSceneType == kSceneType.TopScene) {
                _advManager.GASendEvent(kGAViewType.top, kGALabelType.EventPlayID);
            }
            else if (_lastSceneType == kSceneType.ResultScene) {
                _advManager.GASendEvent(kGAViewType.result, kGALabelType.EventReplayID);
            }
            _advManager.GASendView(kGAViewType.play);

            // The game scene's UI uses a fixed 1280x768 design size instead of XML.
            _currScene = new kGameScene("1280,768");
        }
        else {
            // Menu screens come from XML, and the casts below rely on ParseXML creating the
            // k-prefixed class of the same name.
            _currScene = ParseXML(_currSceneType);

            // カスタム
            if (_currSceneType == kSceneType.TopScene) {
                _advManager.showAdvTopScene();
                ((kTopScene)_currScene).setupSoundButton();
            }
            else if (_currSceneType == kSceneType.ManualScene) {
                _advManager.showAdvManualScene();
            }
            else if (_currSceneType == kSceneType.ResultScene) {
                _advManager.showAdvResultScene();
            }
            else if (_currSceneType == kSceneType.ContinueScene) {
                _advManager.showAdvContinueScene();
                ((kContinueScene)_currScene).setup();
            }
        }
    }

    public void ShowResultScene(int score) {
        _score = score;
        // setScore must come after ShowScene, which replaces _currScene with the newly parsed
        // result scene.
        ShowScene(kSceneType.ResultScene);

        ((kResultScene)_currScene).setScore(_score);

        _advManager.sendScore(_score);
    }
    // --------------------------- //

    private string xmlFilename(kSceneType sceneType) {
        // A Resources path without extension; for example, TopScene maps to
        // Basecode/Datas/TopScene.
        return "Basecode/Datas/" + sceneType.ToString();
    }

    /// <summary>
    /// コントローラー情報はデータから読み込むmethod.
    /// </summary>
    private kScene ParseXML(kSceneType sceneType)
    {
        // Reads the XML in document order, so the Scene element must come before any control,
        // because controls are built from the scene's scale and offset. Scene creates k<SceneType>
        // through its (string size) constructor. Each control whose class resolves to a type is
        // created with (data, scale, scaleOffset) and appended, so XML order is draw order and the
        // reverse of hit-test order.
        kScene s = null;
        string xmlName = xmlFilename(sceneType);
        
        TextAsset textAsset = (TextAsset)Resources.Load(xmlName);
        
        XmlReader reader = XmlReader.Create(new StringReader(textAsset.text));
        while (reader.Read()) {
            if (reader.Name == "control") 
            {
                // End tags share the element name but carry no attributes, so this check skips
                // them.
                if (reader.AttributeCount > 0) 
                {
                    // Type.GetType with a bare name searches only the calling assembly and
                    // mscorlib; an unresolved class name is skipped.
                    Type t = Type.GetType(reader.GetAttribute("class"));
                    if (t != null) {
                        string data = reader.GetAttribute("data");

                        kControl ctrl = (kControl)Activator.CreateInstance(t, data, s.scale, s.scaleOffset);
                        s.addControl(ctrl);
                    }
                }
            }
            else if (reader.Name == "Scene") {
                if (reader.AttributeCount > 0) {
                    string size = reader.GetAttribute("size");
                    string typeClass = "k" + sceneType.ToString();
                    s = (kScene)Activator.CreateInstance(Type.GetType(typeClass), size);
                }
            }
        }
        
        return s;
    }
    
    // ゲーム画面データ準備
    /// <summary>
    /// ゲーム画面データ準備.
    /// </summary>
    private IEnumerator LoadGameScene() 
    {
        // Start Activity indicator
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        // The zero-second wait yields before loading, so loading starts on a later frame after the
        // indicator has been started.
        Handheld.StartActivityIndicator();
        
        // Wait Activity indicator
        yield return new WaitForSeconds (0.0f);
        
        // Coming from the continue screen, the level was kept because ShowScene skipped
        // DefaultScene. The existing GameController therefore resumes the run instead of the level
        // being loaded again.
        if (_lastSceneType != kSceneType.ContinueScene) {
            Application.LoadLevelAdditive("GameScene");
        }
        else {
            GiantRun.GameController gc = (GiantRun.GameController)FindObjectOfType(typeof(GiantRun.GameController));
            gc.ContinueGame();
        }
    }

    private void DefaultScene() { 
        // Keeps only objects whose name matches this manager's GameObject. Everything else, this
        // object's children included, is destroyed; Destroy takes effect at the end of the frame.
        GameObject[] gameObjectArr = (GameObject[])FindObjectsOfType(typeof(GameObject));
        foreach (GameObject obj in gameObjectArr) {
            // this object will be destroyed with out GameSceneManager
            if (obj.name != this.name) {
                Destroy(obj);
            }
        }
    }
}
