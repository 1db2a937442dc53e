/*
 * Animation slots; NONE is -1 and AnimationCount is 9, the number of slots from IDLE through
 * ANGERY.
 */
namespace Zombie3D
{
    public enum E_ANIMATION
    {
        NONE = -1,
        IDLE = 0,
        COMEOUT = 1,
        WAIT = 2,
        WAKEUP = 3,
        WALK = 4,
        ATTACK = 5,
        HURT = 6,
        DIE = 7,

        ANGERY = 8,

        AnimationCount,
    }
}
