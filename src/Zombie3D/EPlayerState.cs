/*
 * Player states: idle, shooting, being hit, or dead, numbered from 0.
 */
namespace Zombie3D{
    public enum EPlayerState
    {
        Idle = 0,
        Shooting,
        GotHit,
        Dead, 
    }
}
