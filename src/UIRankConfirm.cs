/*
 * Asks for consent before the leaderboard: confirming stores agreeToShareData as 1 in PlayerPrefs,
 * saves it, and replaces this page with UIRank, while back closes without storing anything.
 */
using UnityEngine;
using UnityEngine.UI;
using Zombie3D;

public class UIRankConfirm : BaseUI
{
    public override void RefreshPage(params int[] param)
    {
    }

    public override void OnKeyBackPressed()
    {
        Singleton<UIMgr>.Instance.HideUI(page, true);
    }

    public void OnConfirmPressed()
    {
        PlayerPrefs.SetInt("agreeToShareData", 1);
        PlayerPrefs.Save();
        Singleton<UIMgr>.Instance.HideUI(this.page, true);
        Singleton<UIMgr>.Instance.ShowUI(UIPage.UIRank);
    }
}
