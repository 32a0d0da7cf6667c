/// <summary>
/// 敵の状態.
/// </summary>
public enum EnemyState
{
    // 待機
    IDE,
    
    // 走る
    Run,
	
	// 攻撃
    Beat
}
