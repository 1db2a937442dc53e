/*
 * Outcome of a weapon purchase: locked, not enough cash, or success.
 */
namespace Zombie3D
{
    public enum WeaponBuyStatus
    {
        Locked = 0,
        NotEnoughCash,
        Succeed,
    }
}
