/*
 * Single static image built from "file;frame" data. The resource is loaded once in the constructor
 * and drawn in the frame on every render unless hidden.
 */
using UnityEngine;

public class kImageControl : kControl
{
    private Texture _image = null;
    private kControlState _state;
    
    /// <summary>
    /// kSelectionImageControl's constructors chain here implicitly, leaving _image null; that
    /// subclass loads its own textures.
    /// </summary>
    public kImageControl()
    {
    }
    
    public kImageControl( string data, float scale, Vector2 offset )
    {
        //----------------
        //
        //file1;frame
        //
        //----------------
        string[] dataArray = data.Split(';');
        
        _image      = (Texture2D)Resources.Load( dataArray[0] );
        _frame      = kCommon.convertFrame(dataArray[1],scale,offset);
    }
    
    //---------------------------------------------------
    // Draw the image
    //---------------------------------------------------
    public override void render()
    {
	    if(_hidden){ return; }
		
		GUI.DrawTexture(_frame, _image);
	}
	
}
