namespace GiantRun
{
    /// <summary>
    /// カメラの状態.
    /// </summary>
    public enum CameraState
    {
        /// <summary>
        /// None is declared first, so it is the default value.
        /// </summary>
        None,
        Animation,
        Shake
    }
}
