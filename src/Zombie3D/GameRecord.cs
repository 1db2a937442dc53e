/*
 * Save data that GameApp.Save writes as one LitJson string: currencies, level states, gift flags,
 * weapon levels and sign-in fields.
 */
using System.Collections.Generic;

namespace Zombie3D
{
    /// <summary>
    /// 存档：GameState 和签到的数据，以 LitJson 存进 PlayerPrefs
    /// </summary>
    public class GameRecord
    {
        public int day;
        public int cash;
        public int diamond;
        public int lotteryTimes;
        public int endlessModeScore;
        /// <summary>
        /// Each entry is a LevelState stored as an int, in config order.
        /// </summary>
        public int[] levels;
        public bool[] gifts;
        public List<WeaponRecord> weapons = new List<WeaponRecord>();
        public int loginDayNum;
        public bool loginRewardGotten;
    }

    public class WeaponRecord
    {
        public string name;
        /// <summary>
        /// A WeaponExistState stored as an int.
        /// </summary>
        public int exist;
        public int damage;
        public int frequency;
        public int accuracy;
        public int reload;
        public int charger;
    }
}
