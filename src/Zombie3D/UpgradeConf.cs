/*
 * Plain data holding one upgradable weapon stat's settings, read by Weapon's level formulas.
 */
namespace Zombie3D
{
    /// <summary>
    /// 武器一项属性的配置：基础值、每级成长系数、最高等级、升级基础价格
    /// </summary>
    public class UpgradeConf
    {
        public float baseData;
        public float upFactor;
        public int maxLevel;
        public int upgradePrice;
    }
}
