/// <summary>
/// NPC behaviour states; None is 0 and the rest count up from 1.
/// </summary>
public enum NPCSTATE
{
    None = 0,
    Idle,
    Walk,
    Fear,
    Disappear
}
