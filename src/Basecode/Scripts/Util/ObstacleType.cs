/// <summary>
/// 障害物のタイプ.
/// </summary>
public enum ObstacleType
{
    /// <summary>
    /// なし.
    /// </summary>
    None,
	
	/// <summary>
	/// スライド.
	/// </summary>
    Slide,

    /// <summary>
    /// 転がる.
    /// </summary>
    Rolling,
    
	/// <summary>
	/// The box.
    /// 箱.
	/// </summary>
    Box,

    /// <summary>
    /// Rock
    /// 岩.
    /// </summary>
    Rock,

    /// <summary>
    /// Hole 穴.
    /// </summary>
    Hole
}
