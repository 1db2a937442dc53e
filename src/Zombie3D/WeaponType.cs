/*
 * Weapon kinds with explicit values; NoGun is 0 and the others run from 1 to 10.
 */
namespace Zombie3D
{
    public enum WeaponType
    {
        NoGun=0,
        AssaultRifle=1,
        ShotGun=2,
        RocketLauncher=3,
        MachineGun=4,
        LaserGun=5,
        Sniper=6,
        Saw=7,
        GrenadeRifle=8,
        NurseSaliva=9,
        HandGun=10,
    }
}
