/*
 * Wraps one WeaponConfig and turns the five per-stat level counters into current, next-level and
 * maximum stat values and upgrade prices. Each stat's members pass the matching UpgradeConf and
 * level to one of four shared static formulas: Grow, Drop, Add or Price. Nothing is cached, so a
 * changed level shows at once. The ownership state is worked out once in the constructor from the
 * config's owned flag.
 */
using UnityEngine;

namespace Zombie3D
{
    /// <summary>
    /// 武器：属性值由配置和各属性等级算出。伤害、精准随等级增加，攻击间隔、换弹时间随等级减少（越小越好），
    /// 每级变化 baseData * upFactor；弹夹每级增加 (int)upFactor。
    /// </summary>
    public class Weapon
    {
        protected WeaponConfig conf;
        protected Sprite gunSprite = new Sprite();

        public WeaponExistState Exist;
        /// <summary>
        /// Levels start at 0, which yields each stat's baseData; nothing here caps them at
        /// maxLevel.
        /// </summary>
        public int DamageLevel;
        public int FrequencyLevel;
        public int AccuracyLevel;
        public int ReloadLevel;
        public int ChargerLevel;

        public Weapon(WeaponConfig _conf)
        {
            conf = _conf;
            Exist = conf.owned ? WeaponExistState.Owned : WeaponExistState.Unlocked;
        }

        public WeaponConfig WConf
        {
            get { return conf; }
        }

        public string Name
        {
            get { return conf.name; }
        }

        public Sprite GunSprite
        {
            get { return gunSprite; }
        }

        protected static float Grow(UpgradeConf c, int level)
        {
            // Example: baseData 10, upFactor 0.1, level 3 gives 10 + 3 * 1 = 13.
            return c.baseData + level * c.baseData * c.upFactor;
        }

        protected static float Drop(UpgradeConf c, int level)
        {
            // Example: baseData 0.5, upFactor 0.1, level 2 gives 0.5 - 0.1 = 0.4; once level *
            // upFactor exceeds 1 the result is negative.
            return c.baseData - level * c.baseData * c.upFactor;
        }

        protected static int Add(UpgradeConf c, int level)
        {
            // Both values are truncated before multiplying, so upFactor 5.9 adds 5 per level:
            // baseData 30 at level 2 gives 40.
            return (int)c.baseData + level * (int)c.upFactor;
        }

        protected static int Price(UpgradeConf c, int level)
        {
            // Cost of the step from level to level + 1: level 0 costs upgradePrice, level 3 costs
            // four times it.
            return c.upgradePrice * (level + 1);
        }

        public float Damage { get { return Grow(conf.damageConf, DamageLevel); } }
        /// <summary>
        /// Evaluated at level + 1 without checking maxLevel.
        /// </summary>
        public float GetNextLevelDamage() { return Grow(conf.damageConf, DamageLevel + 1); }
        public float GetMaxDamage() { return Grow(conf.damageConf, conf.damageConf.maxLevel); }
        public bool IsMaxLevelDamage() { return DamageLevel >= conf.damageConf.maxLevel; }
        public int GetDamageUpgradePrice() { return Price(conf.damageConf, DamageLevel); }

        /// <summary>
        /// Interval between attacks, so it shrinks as FrequencyLevel rises.
        /// </summary>
        public float AttackFrequency { get { return Drop(conf.attackRateConf, FrequencyLevel); } }
        public float GetNextLevelFrequency() { return Drop(conf.attackRateConf, FrequencyLevel + 1); }
        public float GetMaxFrenquency() { return Drop(conf.attackRateConf, conf.attackRateConf.maxLevel); }
        public bool IsMaxLevelCD() { return FrequencyLevel >= conf.attackRateConf.maxLevel; }
        public int GetFrequencyUpgradePrice() { return Price(conf.attackRateConf, FrequencyLevel); }

        public float Accuracy { get { return Grow(conf.accuracyConf, AccuracyLevel); } }
        public float GetNextLevelAccuracy() { return Grow(conf.accuracyConf, AccuracyLevel + 1); }
        public float GetMaxAccuracy() { return Grow(conf.accuracyConf, conf.accuracyConf.maxLevel); }
        public bool IsMaxLevelAccuracy() { return AccuracyLevel >= conf.accuracyConf.maxLevel; }
        public int GetAccuracyUpgradePrice() { return Price(conf.accuracyConf, AccuracyLevel); }

        public float Reload { get { return Drop(conf.reloadConf, ReloadLevel); } }
        public float GetNextLevelReload() { return Drop(conf.reloadConf, ReloadLevel + 1); }
        public float GetMaxReload() { return Drop(conf.reloadConf, conf.reloadConf.maxLevel); }
        public bool IsMaxLevelReload() { return ReloadLevel >= conf.reloadConf.maxLevel; }
        public int GetReloadUpgradePrice() { return Price(conf.reloadConf, ReloadLevel); }

        public int Charger { get { return Add(conf.chargerConf, ChargerLevel); } }
        public int GetNextLevelCharger() { return Add(conf.chargerConf, ChargerLevel + 1); }
        public int GetMaxCharger() { return Add(conf.chargerConf, conf.chargerConf.maxLevel); }
        public bool isMaxLevelCharger() { return ChargerLevel >= conf.chargerConf.maxLevel; }
        public int GetChargerUpgradePrice() { return Price(conf.chargerConf, ChargerLevel); }
    }
}
