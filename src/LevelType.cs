public enum LevelTarget
{
    NONE,           //null;
    KILL_ENEMY,     //屠杀所有怪物
    HEADSHOT,       //爆头杀怪
    KILL_BOSS,      //击杀Boss
    SURVIVOR,       //生存
    DEFEND,         //防守
    ENDLESS,
}

/// <summary>
/// 关卡类型
/// </summary>
public enum LevelType
{
    /// <summary>
    /// Explicit values 0 to 3, so Normal is the default.
    /// </summary>
    Normal = 0,
    Time = 1,
    Boss = 2,
    Arrive = 3,
}
