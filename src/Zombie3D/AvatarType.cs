/*
 * Playable avatars; AvatarCount is 8, the number of avatars declared before it.
 */
namespace Zombie3D
{
    public enum AvatarType
    {
        Human = 0,
        Plumber,
        Nerd,
        Doctor,
        Cowboy,
        Swat,
        Marine,
        EnegyArmor,
        AvatarCount
    }
}
