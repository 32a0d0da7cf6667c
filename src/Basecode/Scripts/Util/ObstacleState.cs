/// <summary>
/// 障害物の状態.
/// </summary>
public enum ObstacleState
{
    // なし
    None,

    // 転がる
    Roll,

    // 投げる
    Throw,

    // 落ちる
    Fall,

    // 壊れ
    Destroy
}
