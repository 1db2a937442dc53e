/*
 * Achievement identifiers in the Zombie3D namespace, numbered from 0 in declaration order and
 * separate from the global AchievementType enum.
 */
namespace Zombie3D
{
    public enum AchieveType
    {
        NewBattleAbility,
        WeaponStore,
        SawKillers,
        TookAShoot,
        BraveHeart,
        Killer,
        RichMan,
        Survivior,
        LastSurvivior,
        NewAvatarGot,
        AvatarMaster,
        UpgradeMaster,
        Upgrade,
        WeaponMaster,
        NeverGiveUp,
        WeaponCollector,
    }
}
