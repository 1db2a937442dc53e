/*
 * One row of the daily task list. Init reads the task's energy reward and target count from
 * DailyTaskMgr and shows progress. OnGoPressed sends the player to where the task can be done.
 * Level tasks set the mode and level in DynamicData, disable the UI and fade to black. They then
 * load the loading scene, with a target scene named "Zombie3D_1_" plus a level id or suffix. Other
 * tasks open another page or start a share.
 */
using UnityEngine;
using UnityEngine.UI;
using Zombie3D;

public class DailyItemInfo : MonoBehaviour {
	public Text enegeryNum;
	public Text taskName;
	public Text taskDesc;
	public Text numOfTimes;

	public Button btnGo;

	public GameObject complete;

	[Space(15)]
	[SerializeField]
	[Header("配置属性")]
	public DailyTask type;
	public string _taskName;
	public string _taskDesc;

	protected int maxNum;
	protected int _enegeryNum;

	protected UIDaily ui;

	public bool isComplete;

	public void Init(UIDaily _ui){
		ui = _ui;
		// Both tables are indexed by the enum's integer value, so each needs an entry for every
		// DailyTask used here.
		_enegeryNum = Singleton<DailyTaskMgr>.Instance.DailyEnegery[(int)type];
		enegeryNum.text = "+"+_enegeryNum.ToString();
		taskName.text = _taskName;
		taskDesc.text = _taskDesc;
		maxNum = Singleton<DailyTaskMgr>.Instance.DailyMaxNum[(int)type];

		// Progress is clamped to 0..maxNum. A count of 7 with a target of 5 shows "5/5" and marks
		// the row complete.
		int num = Mathf.Clamp(Singleton<DailyTaskMgr>.Instance.GetDailyTaskNum(type), 0, maxNum);
		numOfTimes.text = num.ToString()+"/"+maxNum.ToString();

		isComplete = (num>=maxNum);

		btnGo.gameObject.SetActive(!isComplete);
		complete.SetActive(isComplete);

		// These task types have no destination, so their Go button stays hidden even when
		// incomplete.
		switch (type) {
		case DailyTask.CONSUME_CASH:
		case DailyTask.CONSUME_DIA:
		case DailyTask.KILL_ZOMBIE:
		case DailyTask.HEADSHOT:
			btnGo.gameObject.SetActive(false);
			break;
		default:
			break;
		}


	}

	public void OnGoPressed(){

		switch (type) {
		case DailyTask.NORMAL_LEVEL:
			// The highest level id from the game state is chosen, and its config gives the scene
			// suffix.
			int maxnum = Zombie3D.GameApp.GetInstance().GetGameState().GetMaxLevelID();
			Singleton<DynamicData>.Instance.gameMode = GameMode.NORMAL;
			Singleton<DynamicData>.Instance.SelectLevel = maxnum;

			Singleton<UIMgr>.Instance.SetUIEnable(false);
			LevelCfg config = Zombie3D.GameApp.GetInstance().GetGameState().GetLevelData(Singleton<DynamicData>.Instance.SelectLevel);
			string sceneSuffix = config.sceneSuffix.ToString();
			// Setting the target scene, the load, the start time and the logs all wait until the
			// fade finishes.
			FadeAnimationScript.GetInstance().FadeInBlack(()=>{
				Singleton<DynamicData>.Instance.targetScene = "Zombie3D_1_"+sceneSuffix;
				Application.LoadLevel("loading");

				Singleton<DynamicData>.Instance.levelStartTime = Time.time;

				GameApp.SendStartGameLog();
				GameApp.SendPageLog(false,UIPage.UIDaily.ToString(),UIPage.UIDaily.ToString()+"_btnGo",Singleton<DynamicData>.Instance.gameMode.ToString());
				
			});
			break;
		case DailyTask.ENDLESS_LEVEL:

			int maxnum2 = Zombie3D.GameApp.GetInstance().GetGameState().GetMaxLevelID();
			// Arena needs a highest level above 7. Otherwise only a tip is shown and no state
			// changes.
			if(maxnum2<=7){
				ui.ShowTip("Compelet CAREER 7 to unlock UNDEAD ARENA.");
				return;
			}

			Singleton<DynamicData>.Instance.gameMode = GameMode.ENDLESS;
			// The int overload of Random.Range excludes its upper bound, so this picks level 2000
			// or 2001.
			Singleton<DynamicData>.Instance.SelectLevel = Random.Range(2000,2002);
			Singleton<UIMgr>.Instance.SetUIEnable(false);
			FadeAnimationScript.GetInstance().FadeInBlack(()=>{
				Singleton<DynamicData>.Instance.targetScene = "Zombie3D_1_"+Singleton<DynamicData>.Instance.SelectLevel.ToString();
				Application.LoadLevel("loading");
				
				Singleton<DynamicData>.Instance.levelStartTime = Time.time;
				
				GameApp.SendStartGameLog();
				GameApp.SendPageLog(false,UIPage.UIDaily.ToString(),UIPage.UIDaily.ToString()+"_btnGo",Singleton<DynamicData>.Instance.gameMode.ToString());
				
			});
			// The task is counted here on the press, while the fade is still running.
			Singleton<DailyTaskMgr>.Instance.AddDailyTaskNum(DailyTask.ENDLESS_LEVEL,1,true);
			break;
		case DailyTask.DEFEND_LEVEL:
			int maxnum0 = Zombie3D.GameApp.GetInstance().GetGameState().GetMaxLevelID();
			if(maxnum0<=5){
				ui.ShowTip("Complete CAREER 5 to unlock DEFENSE.");
				return;
			}
			
			Singleton<DynamicData>.Instance.gameMode = GameMode.DEFEND;
			// Picks a level from 3000 to 3003.
			Singleton<DynamicData>.Instance.SelectLevel = Random.Range(3000,3004);
			Singleton<UIMgr>.Instance.SetUIEnable(false);
			FadeAnimationScript.GetInstance().FadeInBlack(()=>{
				Singleton<DynamicData>.Instance.targetScene = "Zombie3D_1_"+Singleton<DynamicData>.Instance.SelectLevel.ToString();
				Application.LoadLevel("loading");
				
				Singleton<DynamicData>.Instance.levelStartTime = Time.time;
				
				GameApp.SendStartGameLog();
				GameApp.SendPageLog(false,UIPage.UIDaily.ToString(),UIPage.UIDaily.ToString()+"_btnGo",Singleton<DynamicData>.Instance.gameMode.ToString());
				
			});
			break;
		case DailyTask.REWARD_LEVEL:
			int maxnum1 = Zombie3D.GameApp.GetInstance().GetGameState().GetMaxLevelID();
			if(maxnum1<=3){
				ui.ShowTip("Complete CAREER 3 to unlock BOUNTY TASK.");
				return;
			}
			UILevel uiLevel = (UILevel)Singleton<UIMgr>.Instance.GetUI(UIPage.UILevel);
			// Besides the level gate, bounty also needs the level page to report reward mode
			// ready.
			if(!uiLevel.GetIsRewardModeReady()){
				ui.ShowTip("No BOUNTY TASKS available,please wait a little later.");
				return;
			}
			Singleton<DynamicData>.Instance.gameMode = GameMode.REWARD;
			// The rewardtimespan time record is saved before a level from 1001 to 1007 is picked.
			Singleton<TimeMgr>.Instance.SaveTimeRecorder("rewardtimespan");
			Singleton<DynamicData>.Instance.SelectLevel = Random.Range(1001,1008);
			Singleton<UIMgr>.Instance.SetUIEnable(false);
			FadeAnimationScript.GetInstance().FadeInBlack(()=>{
				Singleton<DynamicData>.Instance.targetScene = "Zombie3D_1_"+Singleton<DynamicData>.Instance.SelectLevel.ToString();
				Application.LoadLevel("loading");
				
				Singleton<DynamicData>.Instance.levelStartTime = Time.time;
				
				GameApp.SendStartGameLog();
				GameApp.SendPageLog(false,UIPage.UIDaily.ToString(),UIPage.UIDaily.ToString()+"_btnGo",Singleton<DynamicData>.Instance.gameMode.ToString());
				
			});
			break;
		case DailyTask.LOTTERY:
			Singleton<UIMgr>.Instance.HideUI(UIPage.UIDaily, true);
			Singleton<UIMgr>.Instance.ShowUI(UIPage.UILottery);
			break;
		case DailyTask.SHARE_GAME:
             // The reward is given inside the share callback: one task step, 5 diamonds and a
             // save. Today's date is then stored as a yyyymmdd integer under ShareRecorderKey, and
             // the page refreshes.
             GMGSDK.ShareFacebook((result)=>{
			Singleton<DailyTaskMgr>.Instance.AddDailyTaskNum(DailyTask.SHARE_GAME,1,true);
			Zombie3D.GameApp.GetInstance().GetGameState().Alert_diamond(5);
			Singleton<UIMgr>.Instance.ShowUIGetReward(0,5,string.Empty,string.Empty);
			Zombie3D.GameApp.GetInstance().Save();

			System.DateTime now = System.DateTime.Now;
			PlayerPrefs.SetInt("ShareRecorderKey",now.Year*10000+now.Month*100+now.Day);
			PlayerPrefs.Save();

			Zombie3D.GameApp.SendPageLog(false,UIPage.UIDaily.ToString(),UIPage.UIDaily.ToString()+"_btnShare",string.Empty);
			ui.RefreshPage();
             },string.Empty);
			break;
		case DailyTask.UPGRADE_GUN:
		case DailyTask.BUY_GUN:
			Singleton<UIMgr>.Instance.SetUIEnable(false);
			// The page switch happens behind a 0.3 second fade-in. The gun page opens with the
			// equipped gun index and 0, and a matching fade-out turns the UI back on.
			FadeAnimationScript.GetInstance().FadeInBlack(0.3f,()=>{
				Singleton<UIMgr>.Instance.HideUI(UIPage.UIDaily,true);
				Singleton<UIMgr>.Instance.HideUI(UIPage.UILevel,true);
				Singleton<UIMgr>.Instance.ShowUI(UIPage.UISelectGun, new int[] { Singleton<DynamicData>.Instance.playerEquiGunIndex, 0 });

				FadeAnimationScript.GetInstance().FadeOutBlack(0.3f,()=>{
						Singleton<UIMgr>.Instance.SetUIEnable(true);
				});
			});
			break;

		default:
			break;
		}


	}

}
