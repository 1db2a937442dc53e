using Zombie3D;

/// <summary>
/// Weapon page: hands the chosen weapon to every attribute row under it.
/// </summary>
public class UISelectGun : BaseUI
{
    protected Weapon curWeapon;

    /// <summary>
    /// param[0] is the index of the weapon in the configured list.
    /// </summary>
    public override void RefreshPage(params int[] param)
    {
        curWeapon = GameApp.GetInstance().GetGameState().GetWeapons()[param[0]];
        RefreshEquipGunInfo();
    }

    /// <summary>
    /// Also each row's upgradeCallBack, so price and red dot follow an upgrade.
    /// </summary>
    public void RefreshEquipGunInfo()
    {
        foreach (GunUpgradeItem item in GetComponentsInChildren<GunUpgradeItem>())
        {
            item.upgradeCallBack = RefreshEquipGunInfo;
            item.SetCurWeapon(curWeapon, this);
        }
    }

    /// <summary>
    /// Its opener closed UILevel, so back shows it again.
    /// </summary>
    public override void OnKeyBackPressed()
    {
        Singleton<UIMgr>.Instance.HideUI(page, true);
        Singleton<UIMgr>.Instance.ShowUI(UIPage.UILevel, new int[] { Singleton<DynamicData>.Instance.playerEquiGunIndex, 0 });
    }
}
