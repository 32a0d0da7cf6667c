/*
 * Static image button parsed from "file;frame;methodName" data. It stores a state and a method
 * name that callers read through properties, and it draws its one image when not hidden.
 * kSwitchButtonControl reuses these fields.
 */
using UnityEngine;

public class kButtonControl : kControl
{
    protected Texture2D _image = null;
    protected Texture2D _highlight = null;
    protected kControlState _state;
	protected string _methodName;
	
    /// <summary>
    /// kSwitchButtonControl's data constructor chains to this one implicitly and fills the fields
    /// itself.
    /// </summary>
    public kButtonControl()
    {
    }
    
    public kButtonControl( string data, float scale, Vector2 offset )
    {
        //----------------
        //
        //file1;frame;methodName
        //
        //----------------
        string[] dataArray = data.Split(';');
        
        _image     = (Texture2D)Resources.Load( dataArray[0] );
        _frame     = kCommon.convertFrame(dataArray[1],scale,offset);
        _methodName  = dataArray[2];
    }
	
	public kControlState state
	{
		get { return _state; }
		set { _state = value; }
	}
	
	public string methodName
	{
		get { return _methodName; }
	}
	
	
    //---------------------------------------------------
    // Draw the image
    //---------------------------------------------------
    public override void render()
    {
	    if(_hidden){ return; }
		
		// The same texture is drawn whatever the state holds.
		GUI.DrawTexture(_frame, _image);
	}
	
}
