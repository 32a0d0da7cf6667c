/// <summary>
/// パスの状態.
/// </summary>
public enum PathState
{
    // なし
    None,
    
    // 生成中
    Play,

    // 停止中
    End
}
