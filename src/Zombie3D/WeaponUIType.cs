/*
 * Four weapon UI layouts, numbered 0 to 3.
 */
namespace Zombie3D
{
    public enum WeaponUIType
    {
        UIType_1,
        UIType_2,
        UIType_3,
        UIType_4,
    }
}
