/// <summary>
/// 关卡的解锁状态， 锁定，已解锁，已通关
/// </summary>
public enum LevelState
{
    /// <summary>
    /// Lock is 0, so an unset state reads as locked.
    /// </summary>
    Lock,
    Open,
    Complete,
} 
