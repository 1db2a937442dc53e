    public enum UIPage
    {
        /// <summary>
        /// UINone is -1, so UICover is 0 and the rest count up; UISign is 15.
        /// </summary>
        UINone = -1,
        /// <summary>
        /// Pages are cast to int for ShowAdAndVideo, so reordering changes the number each page
        /// passes.
        /// </summary>
        UICover,            //封面
        UISelectGun,        //选择武器界面
        UILevel,            //关卡选择界面

        UIComplete,         //闯关成功
        UIFail,             //闯关失败
        UIRevive,           //复活界面
        UIShop,             //商店界面
        UIPause,            //暂停界面
        UIInGame,
        UINotEnough,        //货币不足
        UIForceTip,         //界面强制弹出提示
        UIGift,             //礼包界面
        UIShowTip,

        UITryGun,           //试枪界面

        UIAchievementPanel, //成就界面

        UISign,             //签到奖励界面
        UIExit,
        UIEndlessMode,
        UIEndlessAccount,   //无尽模式得分界面
        UIArena,            //亡者战场
        UIRank,             //无尽和亡者战场排行榜
        UIBuyVip,           //购买Vip
        UILottery,          //蛋蛋
        UIDaily,            //每日任务
        UIGetReward,        //领取奖励
        UINeedBuy,          //武器试用期扣费
        UISetting,          //设置
        UIUnlockModel,      //解锁模式
        UIRankConfirm,      //完成排行榜页面
        UIGiftBag,          //商店礼包
        UIPushGift,         //解锁武器时的特惠
    }
