/// <summary>
/// Two setting modes, ActiveMode and AnimationMode, numbered 0 and 1.
/// </summary>
public enum SetMode {
    ActiveMode,
    AnimationMode,
}
