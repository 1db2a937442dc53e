/// <summary>
/// 作战类型， NORMAL,REWARD,DEFEND,ENDLESS
/// </summary>
public enum GameMode
{
    /// <summary>
    /// Values are explicit, so reordering members keeps their numbers.
    /// </summary>
    NORMAL=0,
    REWARD=1,
    DEFEND=2,
    ENDLESS=3,
} 
