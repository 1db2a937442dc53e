/*
 * Reward popup: the coin and diamond lines show only for non-zero amounts. Each of two gun images
 * shows only for a non-empty name, taking that weapon's sprite from GameState.
 */
using UnityEngine;
using UnityEngine.UI;
using Zombie3D;

/// <summary>
/// 领取奖励弹窗：金币、钻石各一行（非零才显示），每把获得的枪一行
/// </summary>
public class UIGetReward : BaseUI
{
    public Text cashNum;
    public Text diaNum;
    public Image gunImage;
    public Image gunImage2;

    public void Init(int cash, int dia, string gunName, string gunName2)
    {
        cashNum.gameObject.SetActive(cash != 0);
        // The text is written even when the line is hidden, so cash 0 hides the line but still
        // sets "+0".
        cashNum.text = "+" + cash;
        diaNum.gameObject.SetActive(dia != 0);
        diaNum.text = "+" + dia;
        ShowGun(gunImage, gunName);
        ShowGun(gunImage2, gunName2);
    }

    void ShowGun(Image image, string gunName)
    {
        image.gameObject.SetActive(!string.IsNullOrEmpty(gunName));
        if (!string.IsNullOrEmpty(gunName))
        {
            image.sprite = GameApp.GetInstance().GetGameState().GetWeaponByName(gunName).GunSprite;
        }
    }

    public override void RefreshPage(params int[] param)
    {
    }

    public void OnClosePressed()
    {
        // Back calls this too, so both ways of closing hide the page the same way.
        Singleton<UIMgr>.Instance.HideUI(page, true);
    }

    public override void OnKeyBackPressed()
    {
        OnClosePressed();
    }
}
