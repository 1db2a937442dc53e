/*
 * Plain data that LitJson fills from GameConfig.json: starting currency, levels, weapons, gift
 * arrays and the leaderboard.
 */
using System.Collections.Generic;

namespace Zombie3D
{
    /// <summary>
    /// Resources/GameConfig.json 的内容
    /// </summary>
    public class GameConfig
    {
        public int cash;
        public int diamond;
        public List<LevelCfg> levels;
        public List<WeaponConfig> weapons;
        //六个礼包，按下标对应
        public string[] weapon01;
        public string[] weapon02;
        public int[] diamondsGet;
        public int[] coinsGet;
        /// <summary>
        /// GameState sizes the bought-gift flags by the length of this array.
        /// </summary>
        public string[] price;
        public string[] desc;
        public List<RankInfo> rank;
    }
}
