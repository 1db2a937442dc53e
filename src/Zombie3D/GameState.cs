/*
 * Holds the player's coins, diamonds, level progress, weapons, gift packs and leaderboard. Init
 * builds everything from GameConfig, LoadRecord then overwrites it from the saved GameRecord, and
 * GetRecord turns it back into a record for saving. Coin and diamond changes go through Alert_cash
 * and Alert_diamond, which refuse to go below zero, count spending toward daily tasks and notify
 * registered listeners. Gift purchases and weapon upgrades spend or grant through those same
 * methods.
 */
using System.Collections.Generic;

namespace Zombie3D
{
    /// <summary>
    /// 玩家数据：货币、关卡、武器、礼包、排行榜。配置由 Init 读入，存档由 LoadRecord 覆盖。
    /// </summary>
    public class GameState
    {
        /// <summary>
        /// Changed only through Init, LoadRecord and the two Alert methods.
        /// </summary>
        protected int cash;
        protected int diamond;
        protected NoneParamDelegate onCashChanged;
        protected NoneParamDelegate onDiaChanged;

        //购买差额
        public int needGot;
        /// <summary>
        /// Copied to and from the record; nothing here changes it.
        /// </summary>
        public int lotteryTimes;
        public int endlessModeScore;

        //礼包，按下标对应
        public string[] weapon01;
        public string[] weapon02;
        public int[] diamondsGet;
        public int[] coinsGet;
        public string[] price;
        public string[] desc;
        /// <summary>
        /// One flag per gift, sized to price in Init and replaced by the saved array in LoadRecord.
        /// </summary>
        protected bool[] giftGot;

        /// <summary>
        /// levelCfgs and levelStates share indexes: state i belongs to config i.
        /// </summary>
        protected List<LevelCfg> levelCfgs = new List<LevelCfg>();
        protected List<LevelState> levelStates = new List<LevelState>();
        protected List<Weapon> weapons = new List<Weapon>();
        protected List<RankInfo> rankInfos = new List<RankInfo>();

        public int Cash
        {
            get { return cash; }
        }

        public int Diamond
        {
            get { return diamond; }
        }

        public void Init(GameConfig config)
        {
            cash = config.cash;
            diamond = config.diamond;
            // The config's own list is kept, not a copy.
            levelCfgs = config.levels;
            levelStates.Clear();
            // Example: three configured levels give Open, Lock, Lock.
            foreach (LevelCfg level in levelCfgs)
            {
                // Only the first level is open at first.
                levelStates.Add(levelStates.Count == 0 ? LevelState.Open : LevelState.Lock);
            }
            weapons.Clear();
            foreach (WeaponConfig conf in config.weapons)
            {
                weapons.Add(new Weapon(conf));
            }
            weapon01 = config.weapon01;
            weapon02 = config.weapon02;
            diamondsGet = config.diamondsGet;
            coinsGet = config.coinsGet;
            price = config.price;
            desc = config.desc;
            giftGot = new bool[price.Length];
            rankInfos = config.rank;
            // Sorts that list in place by ascending score, so 300, 100, 200 becomes 100, 200, 300.
            rankInfos.Sort((a, b) => a.score.CompareTo(b.score));
        }

        public void LoadRecord(GameRecord record)
        {
            cash = record.cash;
            diamond = record.diamond;
            lotteryTimes = record.lotteryTimes;
            endlessModeScore = record.endlessModeScore;
            // A record with fewer levels than the config leaves the remaining levels as Init set
            // them.
            for (int i = 0; i < record.levels.Length; i++)
            {
                levelStates[i] = (LevelState)record.levels[i];
            }
            // The saved array replaces the one sized in Init, so its length follows the save.
            giftGot = record.gifts;
            foreach (WeaponRecord item in record.weapons)
            {
                // Weapons are matched by name, so the record's order need not match the config.
                Weapon w = GetWeaponByName(item.name);
                w.Exist = (WeaponExistState)item.exist;
                w.DamageLevel = item.damage;
                w.FrequencyLevel = item.frequency;
                w.AccuracyLevel = item.accuracy;
                w.ReloadLevel = item.reload;
                w.ChargerLevel = item.charger;
            }
        }

        public GameRecord GetRecord()
        {
            GameRecord record = new GameRecord();
            record.cash = cash;
            record.diamond = diamond;
            record.lotteryTimes = lotteryTimes;
            record.endlessModeScore = endlessModeScore;
            // Each state becomes its int value, in list order.
            record.levels = levelStates.ConvertAll(s => (int)s).ToArray();
            // The record shares this array rather than copying it.
            record.gifts = giftGot;
            foreach (Weapon w in weapons)
            {
                WeaponRecord item = new WeaponRecord();
                item.name = w.Name;
                item.exist = (int)w.Exist;
                item.damage = w.DamageLevel;
                item.frequency = w.FrequencyLevel;
                item.accuracy = w.AccuracyLevel;
                item.reload = w.ReloadLevel;
                item.charger = w.ChargerLevel;
                record.weapons.Add(item);
            }
            return record;
        }

        /// <summary>
        /// Adds num (negative spends). Refuses and changes nothing when cash would go below zero;
        /// spending counts toward the CONSUME_CASH daily task.
        /// </summary>
        public bool Alert_cash(int num)
        {
            // Example: with 100 coins, -150 gives -50, so the call returns false and cash stays
            // 100; -30 succeeds and leaves 70.
            if (cash + num < 0)
            {
                return false;
            }
            cash += num;
            if (num < 0)
            {
                // The positive amount spent is counted, so -30 adds 30; that call also saves the
                // daily record.
                Singleton<DailyTaskMgr>.Instance.AddDailyTaskNum(DailyTask.CONSUME_CASH, -num, true);
            }
            // Listeners are told only after a change that succeeded.
            if (onCashChanged != null)
            {
                onCashChanged();
            }
            return true;
        }

        public bool Alert_diamond(int num)
        {
            // Example: with 5 diamonds, -6 is refused and -5 leaves 0.
            if (diamond + num < 0)
            {
                return false;
            }
            diamond += num;
            if (num < 0)
            {
                Singleton<DailyTaskMgr>.Instance.AddDailyTaskNum(DailyTask.CONSUME_DIA, -num, true);
            }
            if (onDiaChanged != null)
            {
                onDiaChanged();
            }
            return true;
        }

        public void RegisterCashNum(NoneParamDelegate cb)
        {
            onCashChanged += cb;
        }

        public void RemoveCashNum(NoneParamDelegate cb)
        {
            onCashChanged -= cb;
        }

        public void RegisterDiaNum(NoneParamDelegate cb)
        {
            onDiaChanged += cb;
        }

        public void RemoveDiaNum(NoneParamDelegate cb)
        {
            onDiaChanged -= cb;
        }

        public bool checkHaveGet(int index)
        {
            return giftGot[index];
        }

        /// <summary>
        /// Marks the gift bought and grants its coins, diamonds and both weapons, once.
        /// </summary>
        public void SuccessBuyGift(int index)
        {
            // Because the flag is set before the grants, a second call returns here.
            if (giftGot[index])
            {
                return;
            }
            giftGot[index] = true;
            // Grants go through the Alert methods so the currency listeners are told.
            Alert_cash(coinsGet[index]);
            Alert_diamond(diamondsGet[index]);
            GetWeaponByName(weapon01[index]).Exist = WeaponExistState.Owned;
            GetWeaponByName(weapon02[index]).Exist = WeaponExistState.Owned;
            // The whole record is saved right after the grant.
            GameApp.GetInstance().Save();
        }

        /// <summary>
        /// Highest level id that is not locked.
        /// </summary>
        public int GetMaxLevelID()
        {
            // Starts at 0, so 0 comes back when every level is locked. Example: ids 1, 2, 3 as
            // Complete, Open, Lock give 2.
            int max = 0;
            for (int i = 0; i < levelCfgs.Count; i++)
            {
                if (levelStates[i] != LevelState.Lock && levelCfgs[i].id > max)
                {
                    max = levelCfgs[i].id;
                }
            }
            return max;
        }

        public int GetCompleteLevelNum()
        {
            // Counts only Complete; Open levels are not included.
            return levelStates.FindAll(s => s == LevelState.Complete).Count;
        }

        public LevelCfg GetLevelData(int id)
        {
            // Returns null when no level has that id.
            return levelCfgs.Find(l => l.id == id);
        }

        public List<Weapon> GetWeapons()
        {
            return weapons;
        }

        public Weapon GetWeaponByName(string name)
        {
            // Null when no weapon has that name.
            return weapons.Find(w => w.Name == name);
        }

        /// <summary>
        /// Pays price (cash when positive, diamonds when negative), then raises the level of each
        /// attribute given a non-zero step.
        /// </summary>
        public bool UpgradeWeapon(Weapon w, float damage, float attackRate, float accuracy, float reload, int charger, int price)
        {
            // && binds tighter than ||, so each side pays only for its own sign: 200 takes 200
            // coins, -5 takes 5 diamonds, and 0 pays nothing but still upgrades.
            if (price > 0 && !Alert_cash(-price) || price < 0 && !Alert_diamond(price))
            {
                return false;
            }
            // Only whether a step is non-zero matters; each chosen level goes up by exactly one.
            if (damage != 0)
            {
                w.DamageLevel++;
            }
            if (attackRate != 0)
            {
                w.FrequencyLevel++;
            }
            if (accuracy != 0)
            {
                w.AccuracyLevel++;
            }
            if (reload != 0)
            {
                w.ReloadLevel++;
            }
            if (charger != 0)
            {
                w.ChargerLevel++;
            }
            return true;
        }

        /// <summary>
        /// The configured leaderboard, by ascending score.
        /// </summary>
        public List<RankInfo> GetAllRankInfo()
        {
            // The stored list itself, in the order Init sorted it.
            return rankInfos;
        }
    }
}
