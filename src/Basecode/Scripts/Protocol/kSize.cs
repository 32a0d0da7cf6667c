using UnityEngine;


/// <summary>
/// サイズの構造体.
/// </summary>
public struct kSize
{
    // 幅
    public float width;
    
    // 高さ
    public float height;
}
