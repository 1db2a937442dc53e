/*
 * Quest goals: bomb, kill all, or survival, numbered from 0.
 */
namespace Zombie3D
{
    public enum QuestType
    {
        Bomb = 0,
        KillAll,
        Survival
    }
}
