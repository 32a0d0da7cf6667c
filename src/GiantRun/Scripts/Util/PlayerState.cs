/*
 * Player movement states, including a second jump state and falling.
 */
namespace GiantRun
{
    /// <summary>
    /// プレイヤーの状態.
    /// </summary>
    public enum PlayerState
    {
        None,
        Run,
        Jump,
        Jump2,
        Beatup,
        Fall
    }
}
