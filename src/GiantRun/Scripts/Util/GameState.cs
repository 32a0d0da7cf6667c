/*
 * Game session phases: none, playing, ended, finished and countdown.
 */
namespace GiantRun
{
    /// <summary>
    /// ゲームの状態.
    /// </summary>
    public enum GameState
    {
        None,
        Play,
        End,
        Finish,
        CountDown
    }
}
