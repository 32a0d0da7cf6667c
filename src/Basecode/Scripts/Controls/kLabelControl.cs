/*
 * Text label parsed from six semicolon-separated fields: text, frame, font name under Fonts/, font
 * size, color, and alignment index. The font size is multiplied by the scene scale, and render
 * draws the current text, which callers may replace through the text property.
 */
using UnityEngine;


public class kLabelControl : kControl
{
    private GUIStyle _lblStyle;
    private string   _text;
    
    public kLabelControl()
    {
    }
    
    public kLabelControl(string data, float scale, Vector2 offset)
    {
        //----------------
        //
        //Text;Frame;FontSize;Align
        //
        //----------------
        string[] dataArray = data.Split(';');
        
        float fontSize;
        
        _text       = dataArray[0];
        _frame      = kCommon.convertFrame(dataArray[1],scale,offset);
        
        // The size is scaled with the scene, and the int cast drops fractions: size 15 at scale
        // 1.5 gives 22.
        fontSize    = float.Parse(dataArray[3]) * scale;
        
        _lblStyle = new GUIStyle();
        _lblStyle.font = (Font)Resources.Load("Fonts/" + dataArray[2]);
        _lblStyle.fontSize = (int)fontSize;
        _lblStyle.normal.textColor = kCommon.convertColor(dataArray[4]);
        // The number is the TextAnchor value; for example, 4 is MiddleCenter.
        _lblStyle.alignment = (TextAnchor)int.Parse(dataArray[5]);
        _lblStyle.fontStyle = FontStyle.Normal;
    }

    public string text
    {
        get { return _text; }
        set { _text = value; }
    }
    //---------------------------------------------------
    // Draw Text
    //---------------------------------------------------
    public override void render()
    {
	    if(_hidden){ return; }
	    
		GUI.Label(_frame, _text, _lblStyle);
	}
	
}
