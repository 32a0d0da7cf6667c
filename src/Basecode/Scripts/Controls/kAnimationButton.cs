/*
 * Builds an image button from a semicolon-separated data string and cycles its textures over time.
 * The string holds comma-separated resource paths, a frame string converted with the scene scale
 * and offset, a method name, and a per-texture duration in seconds. render moves to the next
 * texture once the elapsed time reaches the duration, and wraps back to the first texture after
 * the last.
 */
using UnityEngine;

public class kAnimationButton : kControl
{
    private Texture[] _textures = null;
    private float _elapsed;
    private float _duration;
    private int _curIndex;
    private int _count;
	protected string _methodName;

	protected kControlState _state;
	
	public kAnimationButton(string data, float scale, Vector2 offset)
    {
        string[] dataArray = data.Split(';');
        string[] filePaths = dataArray[0].Split(',');
        
        _count = filePaths.Length;
        _textures = new Texture[_count];
        for(int i =0; i < _count; i++)
        {
            _textures[i] = (Texture)Resources.Load(filePaths[i]);
        }
        
        _frame = kCommon.convertFrame(dataArray[1],scale,offset);
        _methodName  = dataArray[2];
        
        _curIndex = 0;
        // Elapsed starts equal to the duration, so the first render steps the index at once; with
        // three textures, index 1 is drawn first.
        _elapsed  = _duration = float.Parse(dataArray[3]);
		
    }
    
    public kControlState state {
        get { return _state; }
        set { _state = value; }
    }

	public string methodName
	{
		get	{ return _methodName; }
	}
	
	
    //---------------------------------------------------
    // Draw the image
    //---------------------------------------------------
    public override void render()
    {	
	    if(_hidden){ return; }
		
		// A duration of zero or less draws nothing, not even a still texture.
		if(_duration > 0)
        {
            if (_elapsed >= _duration)
            {
                _elapsed = 0;
                _curIndex++;
                if (_curIndex >= _count)
                {
                    _curIndex = 0;
                }
            }
            
            // OnGUI runs once for each event type in a frame, so time is added only on Repaint;
            // otherwise the animation would advance several times per frame.
            if (Event.current.type == EventType.Repaint)
            {
                _elapsed += Time.deltaTime;
            }
            
            GUI.DrawTexture(_frame, _textures[_curIndex]);
        }
	}
}
