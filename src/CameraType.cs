/// <summary>
/// 相机类型； Third-Person or Top-Watching
/// </summary>
public enum CameraType
{
    /// <summary>
    /// TPSCamera is 0, the default value of a CameraType field.
    /// </summary>
    TPSCamera,
    TopWatchingCamera
}
