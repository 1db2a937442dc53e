/*
 * Task page: each task row is initialised with this page, and each box row gets its coin and
 * diamond reward, its index and whether it was claimed, all from DailyTaskMgr.
 */
using UnityEngine;
using Zombie3D;

/// <summary>
/// 每日任务界面：任务列表和能量宝箱
/// </summary>
public class UIDaily : BaseUI
{
    public DailyItemInfo[] allItems;

    public DailyBoxInfo[] allBoxes;

    public override void RefreshPage(params int[] param)
    {
        foreach (DailyItemInfo item in allItems)
        {
            item.Init(this);
        }
        DailyTaskMgr mgr = Singleton<DailyTaskMgr>.Instance;
        for (int i = 0; i < allBoxes.Length; i++)
        {
            allBoxes[i].Init(mgr.BoxCash[i], mgr.BoxDia[i], i, mgr.GetDailyBoxGot(i));
        }
    }

    public void ShowTip(string msg)
    {
        // Opens the tip page with 0 and TIP_MSG, then writes the message into the page that ShowUI
        // returns.
        UIShowTip tip = (UIShowTip)Singleton<UIMgr>.Instance.ShowUI(UIPage.UIShowTip, new int[] { 0, (int)TipType.TIP_MSG });
        tip.InitTipMsg(msg);
    }

    public override void OnKeyBackPressed()
    {
        Singleton<UIMgr>.Instance.HideUI(page, true);
    }
}
