/// <summary>
/// 怪物类型
/// </summary>
public enum EnemyType
{
    /// <summary>
    /// Sentinel for no enemy; -1 keeps it outside the zero-based range.
    /// </summary>
    E_NONE = -1,

    //常规 五种普通僵尸;
    E_ZOMBIE = 0,   //普通僵尸
    E_NURSE = 1,    //护士僵尸
    E_TANK = 2,     //重甲僵尸
    E_HUNTER = 3,   //跳跃僵尸
    E_BOOMER = 4,   //爆炸僵尸

    E_SWAT = 5,

    ZOMBIE_1 = 6,
    ZOMBIE_2 = 7,
    ZOMBIE_3 = 8,
    ZOMBIE_BOOMER = 9,
    ZOMBIE_4 = 10,
    ZOMBIE_5 = 11,
    ZOMBIE_6 = 12,

    E_NORMAL = 13,
    E_NORMAL_1 = 14,
    E_NORMAL_2 = 15,
    E_NORMAL_3 = 16,
    E_NORMAL_4 = 17,
    E_NORMAL_5 = 18,



    E_NV = 19,
    E_PAPA = 20,
    E_GUNZI = 21,
    E_DOG = 22,
    E_ZIBAO = 23,
    E_THROW = 24,

    /// <summary>
    /// Because it is placed last, ZOMBIE_NUM is 25, the count of types from E_ZOMBIE (0) through
    /// E_THROW (24).
    /// </summary>
    ZOMBIE_NUM
}
