using System;

/// <summary>
/// 七日签到：已签到天数与今日奖励是否已领取，由 GameApp.Save 随存档保存
/// </summary>
public class SignManager : Singleton<SignManager>
{
    public int nAlreadyLoginDayNum = 1;
    public bool bIsLoginRewardGotten = false;

    /// <summary>
    /// Today as year*10000 + month*100 + day, the day the record is saved with.
    /// </summary>
    public static int Today
    {
        get
        {
            DateTime now = DateTime.Now;
            return now.Year * 10000 + now.Month * 100 + now.Day;
        }
    }

    /// <summary>
    /// A record from another day clears the claim, and after day seven the count starts at 1 again.
    /// </summary>
    public void Load(int loginDayNum, bool rewardGotten, int day)
    {
        nAlreadyLoginDayNum = loginDayNum;
        bIsLoginRewardGotten = rewardGotten;
        if (day != Today)
        {
            bIsLoginRewardGotten = false;
            if (nAlreadyLoginDayNum > 7)
            {
                nAlreadyLoginDayNum = 1;
            }
        }
    }
}
