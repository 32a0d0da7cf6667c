/*
 * Animated image without a click target, built from "paths;frame;duration" data. Its textures come
 * from comma-separated resource paths. On each render it accumulates repaint time and steps
 * through the textures in order, wrapping to the first after the last. It draws nothing when
 * hidden or when the duration is not positive.
 */
using UnityEngine;

public class kAnimationImageControl : kControl
{
    private Texture[] _textures = null;
    private float _elapsed;
    private float _duration;
    private int _curIndex;
    private int _count;
    
    public kAnimationImageControl()
    {
    }
    
    
    public kAnimationImageControl( string data, float scale, Vector2 offset )
    {
        //----------------
        //
        //TextureArray;Frame;Duration
        //
        //----------------
        string[] dataArray = data.Split(';');
        
        string[] filePaths = dataArray[0].Split(',');
        
        _count = filePaths.Length;
        _textures = new Texture[_count];
        for(int i =0; i < _count; i++)
        {
            _textures[i] = (Texture)Resources.Load(filePaths[i]);
        }
        
        _frame = kCommon.convertFrame(dataArray[1],scale,offset);
        
        _curIndex = 0;
        // With data "a,b,c;frame;0.2", each texture shows for about 0.2 seconds of repaint time,
        // and the index wraps from 2 back to 0.
        _elapsed  = _duration = float.Parse(dataArray[2]);
        
    }
    
    public override void render() 
    {
	    if(_hidden){ return; }
	    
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
            
            if (Event.current.type == EventType.Repaint)
            {
                _elapsed += Time.deltaTime;
            }
            
            GUI.DrawTexture(_frame, _textures[_curIndex]);
        }
    }
    
    
    
}
