/*
 * Enemy AI state keys with explicit values 0 to 12, so each state keeps its number even if the
 * members are reordered.
 */
namespace Zombie3D
{
    public enum StateKey
    {
        GRAVEBORN_STATE = 0,
        IDLE_STATE = 1,
        CATCHING_STATE = 2,
        GOTHIT_STATE = 3,
        PATROL_STATE = 4,
        ATTACK_STATE = 5,
        DEAD_STATE = 6,
        WAIT_STATE=7,
        WAKEUP_STATE=8,
        COMEOUT_STATE=9,
        PATHWALK_STATE=10,
        STOP_STATE=11,
        ANGERY_STATE=12,
    }
}
