/*
 * Lazily created holder of the player's GameState and the current GameScene.
 * InitConfigDataAndGameRecorder builds the state from the bundled JSON config, overlays the saved
 * record if one exists, and passes the sign-in fields to SignManager. Save writes the state plus
 * those sign-in fields back as one JSON string. The static methods forward analytics, ads, videos
 * and purchases to GMGSDK, joining event fields with commas.
 */
using System;
using LitJson;
using UnityEngine;

namespace Zombie3D
{
    /// <summary>
    /// 游戏入口：持有玩家数据和关卡场景，读配置和存档，并包装 SDK 的统计、广告、视频与支付。
    /// </summary>
    public class GameApp
    {
        /// <summary>
        /// The whole save lives under this one PlayerPrefs key.
        /// </summary>
        protected const string RecordKey = "GameRecord";

        protected static GameApp instance;

        protected GameState gameState = new GameState();
        protected GameScene gameScene;

        public static GameApp GetInstance()
        {
            if (instance == null)
            {
                instance = new GameApp();
            }
            return instance;
        }

        public GameState GetGameState()
        {
            return gameState;
        }

        public GameScene GetGameScene()
        {
            if (gameScene == null)
            {
                // Made on the first request and reused afterwards.
                gameScene = new GameScene();
            }
            return gameScene;
        }

        /// <summary>
        /// Reads Resources/GameConfig.json, then the saved record over it.
        /// </summary>
        public void InitConfigDataAndGameRecorder()
        {
            TextAsset config = (TextAsset)Resources.Load("GameConfig");
            // The config comes first because LoadRecord writes into the level and weapon lists
            // that Init builds.
            gameState.Init(JsonMapper.ToObject<GameConfig>(config.text));
            if (PlayerPrefs.HasKey(RecordKey))
            {
                GameRecord record = JsonMapper.ToObject<GameRecord>(PlayerPrefs.GetString(RecordKey));
                gameState.LoadRecord(record);
                // The saved day goes along so SignManager can tell whether the claim belongs to
                // today.
                Singleton<SignManager>.Instance.Load(record.loginDayNum, record.loginRewardGotten, record.day);
            }
        }

        public void Save()
        {
            GameRecord record = gameState.GetRecord();
            // Stamping today here is what a later Load compares against.
            record.day = SignManager.Today;
            record.loginDayNum = Singleton<SignManager>.Instance.nAlreadyLoginDayNum;
            record.loginRewardGotten = Singleton<SignManager>.Instance.bIsLoginRewardGotten;
            PlayerPrefs.SetString(RecordKey, JsonMapper.ToJson(record));
            PlayerPrefs.Save();
        }

        /// <summary>
        /// isShow: a page shown, else a button pressed on it.
        /// </summary>
        public static void SendPageLog(bool isShow, string page, string action, string data)
        {
            // Example: true, "UILevel", "open", "1" sends PageShow with "UILevel,open,1".
            GMGSDK.SendEvent(isShow ? "PageShow" : "PageClick", page + "," + action + "," + data);
        }

        public static void SendStartGameLog()
        {
            GMGSDK.SendEvent("StartLevel", Singleton<DynamicData>.Instance.gameMode + "," + Singleton<DynamicData>.Instance.SelectLevel);
        }

        public static void SendGPLog(string name, string step, string data)
        {
            GMGSDK.SendEvent(name, step + "," + data);
        }

        public static void ShowAdAndVideo(int page, Action<bool, PushType, AdPlayResultCode, int> cb)
        {
            GMGSDK.ShowAd(page, cb);
        }

        /// <summary>
        /// onDone runs when the video plays through, else onFail if given.
        /// </summary>
        public static void DoVideo(int videoId, NoneParamDelegate onDone, NoneParamDelegate onFail)
        {
            GMGSDK.ShowVideo(videoId, result =>
            {
                if (result)
                {
                    // The video result decides the branch; a false result with no onFail does
                    // nothing.
                    onDone();
                }
                else if (onFail != null)
                {
                    onFail();
                }
            });
        }

        public static void DoCharge(int chargeId, bool isBuyItem, int itemId, int page, BoolParamDelagate cb)
        {
            GMGSDK.Charge(chargeId, result =>
            {
                // The charge is logged with all its arguments and the result before cb receives
                // that result.
                GMGSDK.SendEvent("Charge", chargeId + "," + isBuyItem + "," + itemId + "," + page + "," + result);
                cb(result);
            });
        }
    }
}
