/*
 * Image that shows one of several textures chosen at run time. The constructor only stores
 * comma-separated paths and the frame. setIndex loads the chosen path, and render draws it once
 * something has been loaded.
 */
using UnityEngine;

public class kSelectionImageControl : kImageControl
{
    private string[] _filePaths;
    private Texture2D _curTexture;
    
    public kSelectionImageControl()
    {
    }
    
    public kSelectionImageControl( string data, float scale, Vector2 offset )
    {
        //----------------
        //
        //file1;frame
        //
        //----------------
        if (_hidden) { return; }
        
        string[] dataArray = data.Split(';');
        
        _filePaths = dataArray[0].Split(',');
        _frame    = kCommon.convertFrame(dataArray[1],scale,offset);
    }

    
    public void setIndex(int index)
    {
        // Loads from resources on every call. The index must be below the number of paths or the
        // array access throws.
        _curTexture = (Texture2D)Resources.Load( _filePaths[index] );
    }
    
    //---------------------------------------------------
    // 描画
    //---------------------------------------------------
    public override void render()
    {
        if (_hidden) { return; }
        
        // Nothing is drawn until setIndex has produced a non-null texture.
        if (_curTexture != null)
        {
            GUI.DrawTexture(_frame, _curTexture);
        }
    }
    
}
