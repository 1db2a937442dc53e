/*
 * Aiming mode: manual is 0 and auto is 1.
 */
namespace Zombie3D
{
    public enum AimType
    {
        manual = 0,
        auto = 1,
    }
}
