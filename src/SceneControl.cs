/*
 * Boots the game on its first scene load: it hooks SDK package data into DynamicData and
 * initializes the SDK, timers, daily tasks, achievements and game records. It then saves, shows
 * the cover screen and creates QualityManager. The isInit flag makes later loads skip all of this
 * and open the level screen with the equipped gun index.
 */
using UnityEngine;
using Zombie3D;

public class SceneControl : MonoBehaviour
{
    public void Awake()
    {
        // 第2、3次进入游戏，因为已经调用过了，避免重复调用导致功能异常
        if (Singleton<DynamicData>.Instance.isInit)
        {
            Singleton<UIMgr>.Instance.ShowUI(UIPage.UILevel, new int[] { Singleton<DynamicData>.Instance.playerEquiGunIndex, 0 });
            return;
        }

        GMGSDK.OnGotPackageListDataEvent += Singleton<DynamicData>.Instance.SetServerData;

        GMGSDK.Init(new SDKCallbackImpl());

        Singleton<TimeMgr>.Instance.Init();

        Singleton<DailyTaskMgr>.Instance.LoadDailyTaskRecorder();

        Singleton<AchievementInfoManager>.Instance.Init();

        GameApp.GetInstance().InitConfigDataAndGameRecorder();

        GameApp.GetInstance().Save();
        Singleton<UIMgr>.Instance.ShowUI(UIPage.UICover);

        // Set only after all the setup above, and the early return at the top relies on it.
        Singleton<DynamicData>.Instance.isInit = true;

		new GameObject("QualityManager", typeof(QualityManager));
    }
}
