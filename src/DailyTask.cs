public enum DailyTask
{
    /// <summary>
    /// Implicit values from 0; add new tasks at the end to keep numbers.
    /// </summary>
    NORMAL_LEVEL,//普通关卡
    ENDLESS_LEVEL,//无尽生存
    DEFEND_LEVEL,//防守
    REWARD_LEVEL,//悬赏任务
    LOTTERY,//扭蛋
    SHARE_GAME,//分享游戏
    CONSUME_CASH,//消耗金币
    CONSUME_DIA,//消耗钻石
    UPGRADE_GUN,//升级武器
    KILL_ZOMBIE,//杀敌数量
    HEADSHOT,//爆头数量
    BUY_GUN,//购买武器
}
