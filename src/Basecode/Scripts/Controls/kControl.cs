/*
 * Base for screen controls. It holds a frame rectangle and a hidden flag, and defines a render
 * that draws nothing, which the derived controls override to draw with Unity's immediate-mode GUI.
 */
using UnityEngine;

public class kControl
{
    //---------------------------------
    // Member Variables
    //---------------------------------
    protected Rect _frame;
    protected bool _hidden;
    
    public kControl()
    {
        // An empty rectangle until a subclass converts its frame data.
        _frame = new Rect(0,0,0,0);
        _hidden = false;
    }

	//---------------------------------------------------
    // Setup 
    //---------------------------------------------------
    public Rect frame
    {
        get { return _frame; }
        set { _frame = value; }
    }
    
    public bool hidden
    {
        get { return _hidden; }
        set { _hidden = value; }
    }
	
    //---------------------------------------------------
    // 描画
    //---------------------------------------------------
    public virtual void render()
    {
	}
	
}
