/// <summary>
/// 武器存在状态
/// </summary>
namespace Zombie3D
{
    /// <summary>
    /// Locked is 0, so an unset weapon state reads as locked.
    /// </summary>
    public enum WeaponExistState
    {
        /// <summary>
        /// 未解锁
        /// </summary>
        Locked = 0,
        /// <summary>
        /// 已解锁
        /// </summary>
        Unlocked,
        /// <summary>
        /// 已购买
        /// </summary>
        Owned
    }

}
