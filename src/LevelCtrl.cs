/*
 * Tracks one level's goal and decides when the level is won. Awake links each spawner's
 * allEnemyDie to OnAllEnemyDie and, for counted targets, sets the DynamicData listeners. OnDestroy
 * clears those listeners. A win comes from all spawners clearing, from a countdown after
 * StartMission, or from a counter reaching targetNum. Progress text goes through uiCallBack, so
 * SetRewardNumCallBack must run before Update or any counter callback invokes it.
 */
using UnityEngine;
using System.Collections.Generic;
using Zombie3D;

public class LevelCtrl : MonoBehaviour {
    [CNName("教学物体")]
    public GameObject teachObject;
    public List<BaseEnemySpawn> enemySpawn;
    public LevelTarget target;
    public int targetNum = 0;
    [HideInInspector]
    public float curNum  = 0f;
    [HideInInspector]
    public string TargetDesc;
    protected bool startMission = false;
    protected UICallBack uiCallBack = null;
    public bool canCountTime = true;

    void Awake () {
        foreach (BaseEnemySpawn item in enemySpawn)
        {
            item.allEnemyDie = OnAllEnemyDie;
        }
        // NONE and ENDLESS set no counter listeners.
        if (target != LevelTarget.NONE && target != LevelTarget.ENDLESS)
        {
            Singleton<DynamicData>.Instance.killNumListener = KillNumChanged;
            Singleton<DynamicData>.Instance.headShotNumListener = HeadShotNumChanged;
            Singleton<DynamicData>.Instance.bossKillListener = KillBossNumChanged;
        }else if (target == LevelTarget.ENDLESS)
        {
        }   
	}

    public void OnDestroy()
    {
		// The listeners are cleared for every target, so DynamicData keeps no callbacks into this
		// destroyed controller.
		if(Singleton<DynamicData>.Instance != null)
		{
	        Singleton<DynamicData>.Instance.killNumListener = null;
	        Singleton<DynamicData>.Instance.headShotNumListener = null;
	        Singleton<DynamicData>.Instance.bossKillListener = null;
		}

    }

    public void OnAllEnemyDie(GameObject obj)
    {
        // Removes the first spawner whose name matches. The break is needed because changing the
        // list inside foreach would throw on the next step. If no name matches, nothing is
        // removed.
        foreach (BaseEnemySpawn item in enemySpawn)
        {
            if (item.gameObject.name == obj.name)
            {
                enemySpawn.Remove(item);
                break;
            }
        }

        if (enemySpawn.Count == 0)
        {
            GameApp.GetInstance().GetGameScene().PlayingState = PlayingState.GameWin;
            Singleton<UIMgr>.Instance.ShowUI(UIPage.UIComplete);
        }
    }

    /// <summary>
    /// 设置关卡目标
    /// </summary>
    public void SetUICallBack(StringParamDelegate cb)
    {
        // NONE and ENDLESS never invoke cb. The DEFEND text is fixed and ignores targetNum.
        if (target == LevelTarget.KILL_BOSS)
        {
            cb("Hunt the BOSS.");
        }
		else if (target == LevelTarget.HEADSHOT)
        {
            cb("Shoot the head " + targetNum + " times.");
        }
		else if (target == LevelTarget.KILL_ENEMY)
        {
            cb("Kill " + targetNum + " zombies.");
        }
		else if (target == LevelTarget.SURVIVOR)
        {
            cb("Hold for " + targetNum + " seconds.");
        }
		else if (target == LevelTarget.DEFEND)
        {
            cb("Protect People 100 sec.");
        }
    }

    public void SetRewardNumCallBack(UICallBack cb)
    {
        uiCallBack = cb;
        // Shows starting progress, for example "0/20" when targetNum is 20.
        uiCallBack("0/" + targetNum, false);
    }

    public void SetUIType(SetLevelType cb)
    {
        if(target == LevelTarget.NONE)
            return;
        cb(target);
    }

	#region 通用数据展示
	private string ConvertToTimeType(int num)
    {
        string content = string.Empty;
        // Splits seconds into h:m:s. For example, 3725 gives 1, (3725-3600)/60 = 2 and 3725%60 =
        // 5, so "01:02:05".
        int hour = num / 3600;
        int min = (num - hour * 3600) / 60;
        int sec = (num) % 60;
        content += string.Format("{0:D2}", hour);
        content += ":" + string.Format("{0:D2}", min);
        content += ":" + string.Format("{0:D2}", sec);
        return content;
    }


    public void StartMission()
    {
        // For timed targets, curNum becomes the seconds left, counting down from targetNum.
        curNum = targetNum;
        startMission = true;
    }

    public void Update()
    {
        if (!canCountTime)
        {
            return;
        }
		if (target != LevelTarget.SURVIVOR && target != LevelTarget.DEFEND) {
			return;
		}
		// Once curNum reaches 0, later frames stop here. A targetNum of 0 never counts at all.
		if (curNum == 0 || !startMission) return;
		curNum -= Time.deltaTime;
		if (curNum <= 0) {
			// Clamping to exactly 0 makes the check above stop the timer, so the win runs only
			// once.
			curNum = 0;
			GameApp.GetInstance ().GetGameScene ().PlayingState = PlayingState.GameWin;
			Singleton<UIMgr>.Instance.ShowUI(UIPage.UIComplete);
		}
		// Shows whole seconds truncated, for example 4.7 shows "4".
		uiCallBack ((int)curNum + "", false);
    }

    public void KillNumChanged(int num)
    {
		if (target != LevelTarget.KILL_ENEMY)
			return;
		curNum = num;
		// The win fires only when num equals targetNum exactly. The progress then reads, for
		// example, "10/10".
		if(num == targetNum)
		{			
			GameApp.GetInstance ().GetGameScene ().PlayingState = PlayingState.GameWin;
			Singleton<UIMgr>.Instance.ShowUI(UIPage.UIComplete);
        }
		uiCallBack (curNum + "/" + targetNum, true);
    }

    public void HeadShotNumChanged(int num)
    {
		if (target != LevelTarget.HEADSHOT)
			return;
		curNum = num;
		if(num == targetNum)
		{			
			GameApp.GetInstance ().GetGameScene ().PlayingState = PlayingState.GameWin;
			Singleton<UIMgr>.Instance.ShowUI(UIPage.UIComplete);
		}
		uiCallBack (curNum + "/" + targetNum, true);
    }

    public void KillBossNumChanged(int num)
    {
		if (target != LevelTarget.KILL_BOSS)
			return;
		curNum = num;
		if(num == targetNum)
		{			
			GameApp.GetInstance ().GetGameScene ().PlayingState = PlayingState.GameWin;
			Singleton<UIMgr>.Instance.ShowUI(UIPage.UIComplete);
		}
		uiCallBack (curNum + "/" + targetNum, true);
    }
    #endregion
}
