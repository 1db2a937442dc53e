namespace Zombie3D
{
    public enum BuffType
    {
        /// <summary>
        /// NONE is -1, so the default 0 is DOUBLE_DAMAGE, not no buff.
        /// </summary>
        NONE = -1,                  //正常子弹；
        DOUBLE_DAMAGE = 0,          //双倍伤害
        INVINCIBLE = 1,             //无敌
        SCORE = 2,                  //双倍得分
        ONE_SHOT_KILL = 3,          //一枪秒杀
        INFINITE_BULLET = 4,        //无限弹药
    }
}
