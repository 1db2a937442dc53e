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

    public void RefreshEquipGunInfo()
    {
        foreach (GunUpgradeItem item in GetComponentsInChildren<GunUpgradeItem>())
        {
            item.SetCurWeapon(curWeapon, this);
        }
    }

    public override void OnKeyBackPressed()
    {
        Singleton<UIMgr>.Instance.HideUI(page, true);
    }
}
