/*
 * Two-state button built from "onTexture;offTexture;frame;methodName" data. The on texture lives
 * in the inherited _image field. The state starts off and flips through switchState, and render
 * draws whichever texture matches the current state.
 */
using UnityEngine;

public class kSwitchButtonControl : kButtonControl
{
    private Texture2D _offImage;
    private Texture2D _offHighlight;
    private bool _isOn;
    
    public kSwitchButtonControl()
    {
    }
    
    public kSwitchButtonControl( string data, float scale, Vector2 offset )
    {
        //----------------
        //
        //OnTexture;OffTexture;Frame;MethodName
        //
        //----------------
        string[] dataArray = data.Split(';');
        
        // Stored in the inherited field so kButtonControl's members see the on texture.
        _image     = (Texture2D)Resources.Load( dataArray[0] );
        _offImage  = (Texture2D)Resources.Load( dataArray[1] );
        _frame     = kCommon.convertFrame(dataArray[2],scale,offset);
        _methodName  = dataArray[3];
        
        // Starts off, so the off texture is drawn until switchState is called.
        _isOn = false;
    }

    public bool isOn
    {
        get { return _isOn; }
    }
    
    public void switchState()
    {
        _isOn = !_isOn;
    }

    /// <summary>
    /// Sets the state directly instead of toggling it, so calling it twice with the same value
    /// leaves the state unchanged.
    /// </summary>
    public void switchState(bool nIsOn)
    {
        _isOn = nIsOn;
    }
    
    //---------------------------------------------------
    // Draw the image
    //---------------------------------------------------
    public override void render()
    {
        if(_hidden){ return; }
		
		if(_isOn){
	        GUI.DrawTexture(_frame, _image);
		}else{
			GUI.DrawTexture(_frame, _offImage);
		}
	}
	
}
