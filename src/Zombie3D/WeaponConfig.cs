/*
 * Plain data per weapon: its name, price, whether it starts owned, and one UpgradeConf for each of
 * five upgradable stats read by Weapon.
 */
namespace Zombie3D
{
    /// <summary>
    /// 武器配置：price 为正是金币价格，为负是钻石价格
    /// </summary>
    public class WeaponConfig
    {
        public string name;
        public int price;
        public bool owned;
        public UpgradeConf damageConf;
        public UpgradeConf attackRateConf;
        public UpgradeConf accuracyConf;
        public UpgradeConf reloadConf;
        public UpgradeConf chargerConf;
    }
}
