/*
 * Aim result: target missed, out of range, or aimed at.
 */
namespace Zombie3D
{
    public enum AimState
    {
        Miss = 0,
        OutRange,
        Aimed, 
    }
}
