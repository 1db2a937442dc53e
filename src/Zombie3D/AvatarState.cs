/*
 * Whether an avatar is available, not available, or waiting to be bought.
 */
namespace Zombie3D
{
    public enum AvatarState
    {
        Avaliable = 0,
        NotAvaliable,
        ToBuy
    }
}
