using UnityEngine;

namespace Zombie3D
{
    /// <summary>
    /// The level being played. GameApp makes it once, so it looks up the level's objects (the
    /// "Player" object, the LevelCtrl, the endless controller) in the scene each time it is asked.
    /// </summary>
    public class GameScene
    {
        /// <summary>
        /// Kept once found, since a disabled player can no longer be found by name.
        /// </summary>
        protected GameObject player;

        public PlayingState PlayingState { get; set; }

        public void EnablePlayer(bool enable)
        {
            if (player == null)
            {
                player = GameObject.Find("Player");
            }
            if (player != null)
            {
                player.SetActive(enable);
            }
        }

        /// <summary>
        /// 复活：brings the player back into the level.
        /// </summary>
        public void DoRevive()
        {
            EnablePlayer(true);
        }

        public LevelTarget GetLevelTarget()
        {
            LevelCtrl level = Object.FindObjectOfType<LevelCtrl>();
            return level != null ? level.target : LevelTarget.NONE;
        }

        public EndlessCtrl GetEndlessCtrl()
        {
            return Object.FindObjectOfType<EndlessCtrl>();
        }
    }
}
