/// <summary>
/// Achievement categories numbered from 1, covering kills, currency, highest level, owned guns,
/// logins, gun upgrades and headshots.
/// </summary>
public enum AchievementType
{
    Achievement_KillZombie = 1,
    Achievement_GetCoin = 2,
    Achievement_GetDiamond = 3,
    Achievement_HighestLevel = 4,

    Achievement_OwnGuns = 5,
    Achievement_LoginCount = 6,

    Achievement_UpgradeGunCount = 7,
    Achievement_HeadShotCount = 8
}
