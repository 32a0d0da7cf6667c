/*
 * Game-screen overlay holding a pause panel and a manual image. The constructor replaces the
 * control list with controls read from the StopScene XML resource, creating each one by reflection
 * from its class name and data string. The first five control elements get the scene's normal
 * offset; later ones are centered using the XML Scene size, start hidden, and form the pause
 * panel. Pausing shows those controls and sets Time.timeScale to zero, while resume hides them and
 * restores the saved scale. While the manual is shown, it replaces all rendering and the next
 * touch dismisses it.
 */
using UnityEngine;

using System.IO;
using System.Xml;

class kGameScene : kScene
{
    private float _lastTimeScale;
    
    private bool _isShowManual;
    private Texture2D _manualTexture;
    private Rect _manualFrame;
    
    private bool _lockTouch;
    
    //Constructor
    public kGameScene(string size) : base(size)
    {
        //Frame
        _controls = new System.Collections.Generic.List<kControl>();
        
        // Offset for the pause panel. It stays zero unless a Scene element comes before the
        // panel's controls in the XML.
        Vector2 hiddenOffset = Vector2.zero;
        //----------------
        TextAsset textAsset = (TextAsset)Resources.Load("Basecode/Datas/StopScene");
        XmlReader reader = XmlReader.Create(new StringReader(textAsset.text));
        
        string cClassName;
        string cProperties;
        System.Type cType;
        
        // Counts every control element that has attributes, including ones whose class is not
        // found, so XML position decides which controls join the pause panel.
        int cCnt = 0;
        
        kControl control;
        while (reader.Read())
        {
            if (reader.Name == "control" )
            {
	            // End tags share the element name but carry no attributes, so this skips them.
	            if(reader.AttributeCount <= 0){
		            continue;
		        }
		        
                //Control
                cClassName = reader.GetAttribute( "class" );
                // A type name without an assembly is found only in the calling assembly or
                // mscorlib; an unknown name skips creation but still advances the count.
                cType = System.Type.GetType(cClassName);
                if(cType != null){
	                cProperties = reader.GetAttribute( "data" );
	                //Create
	                if(cCnt < 5){
	                    // The control class needs a (string, float, Vector2) constructor for this
	                    // reflection call to succeed.
	                    control = (kControl)System.Activator.CreateInstance(cType, new object[] { cProperties, _scale, _scaleOffset });
	                }else{
        	            control = (kControl)System.Activator.CreateInstance(cType, new object[] { cProperties, _scale, hiddenOffset });
        	            control.hidden = true;
        	        }
	            addControl(control);
		        }
		        cCnt++;
            }else if (reader.Name == "Scene" )
            {
                if(reader.AttributeCount <= 0){
                    continue;
                }
                
                kSize sceneSize = kCommon.convertSize(reader.GetAttribute( "size" ),_scale);
                
                // Centers the scene inside the screen size: with _size.width 1000 and a scene
                // width of 600, the panel shifts 200 further right.
                hiddenOffset.x = _scaleOffset.x + (_size.width - sceneSize.width) / 2;
                hiddenOffset.y = _scaleOffset.y + (_size.height - sceneSize.height) / 2;
            }
            
        }
        //----------------
        _manualTexture = (Texture2D)Resources.Load("Basecode/Images/ManualScene");
        _isShowManual = false;
        _manualFrame = kCommon.fullScreen(_scaleOffset);
        
        Handheld.StopActivityIndicator();
           
    }
    
    /// <summary>
    /// While the manual is shown, a touch only closes it and is not passed to the controls; the
    /// touch is always reported as handled.
    /// </summary>
    public override bool TouchBegan(Vector2 point)
    {
        if(_isShowManual){
            _isShowManual = false;
        }else{
            base.TouchBegan(point);
        }
        return true;
    }
    
    public override void render()
    {
        if(_isShowManual){
            GUI.DrawTexture(_manualFrame,_manualTexture);
        }else{
            base.render();
        }
        
    }
    

    public void btnPause_Click(kButtonControl sender)
    {
        // Ignores a pause while time is already stopped or touches are locked, so _lastTimeScale
        // is not overwritten with zero.
        if(Time.timeScale == 0.0f || _lockTouch){
            return ;
        }
        
        hiddenStopScene(false);
        _lastTimeScale = Time.timeScale;
        Time.timeScale = 0.0f;
    }
    
    public void btnResume_Click(kButtonControl sender)
    {
        hiddenStopScene(true);
        Time.timeScale = _lastTimeScale;
    }


    public void btnManual_Click(kButtonControl sender)
    {
        _isShowManual = true;
        
    }

    public void btnTop_Click(kButtonControl sender)
    {
        Debug.Log("btnTop_Click()");
        // Time.timeScale is global, so it is restored before leaving, which keeps the next scene
        // from starting frozen.
        Time.timeScale = _lastTimeScale;
        kSceneManager.ChangeTopScene();
    }


    /// <summary>
    /// The label at index 1 shows the distance; a score of 42 becomes "42m".
    /// </summary>
    public void setScore(int score)
    {
        ((kLabelControl)_controls[1]).text = "" + score + "m";
    }
    
    
    public void setLockTouch(bool isLockTouch)
    {
        _lockTouch = isLockTouch;
    }
    
    /// <summary>
    /// The label at index 3 shows the gem count; 3 becomes "3x".
    /// </summary>
    public void setGems(int gem){
    	((kLabelControl)_controls[3]).text = "" + gem + "x";
    }
    
    private void hiddenStopScene(bool isHidden)
    {
        int cCnt = _controls.Count;
        // Starts at 5 to match the constructor's split, since only controls after the first five
        // belong to the pause panel.
        for(int i = 5; i < cCnt; i++){
            _controls[i].hidden = isHidden;
        }
    }
}
