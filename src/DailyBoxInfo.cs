/*
 * Shows one daily-task reward box and lets the player claim it once DailyTaskMgr reports it ready.
 * Init fills in the amounts and the sprite. DoPressed marks the box taken, saves, grants cash and
 * diamonds, shows the reward popup and refreshes UIDaily.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Zombie3D;

public class DailyBoxInfo : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	
	public Sprite normal;
	public Sprite open;
	public Image bg;

	public Text cashNum;
	public Text diaNum;

	public GameObject pressed;

	protected int cash;
	protected int dia;
	protected bool isOpen;

	protected int index;

	public Image boxRed;

	public void Init(int _cash, int _dia, int _index, bool _isOpen){
		index = _index;
		cash = _cash;
		dia = _dia;
		isOpen = _isOpen;
		cashNum.text = cash.ToString();
		diaNum.text = dia.ToString();

		// The red marker shows only on a box that is ready and not yet opened.
		boxRed.gameObject.SetActive(!isOpen && Singleton<DailyTaskMgr>.Instance.GetBoxIsReady(index));

		bg.sprite = isOpen?open:normal;

	}

	public void OnPointerDown(PointerEventData eventData){
		// The pressed overlay appears only while the box is neither opened nor ready.
		if(isOpen || Singleton<DailyTaskMgr>.Instance.GetBoxIsReady(index))return;
		pressed.SetActive(true);
	}

	public void OnPointerUp(PointerEventData eventData){
		if(isOpen || Singleton<DailyTaskMgr>.Instance.GetBoxIsReady(index))return;
		pressed.SetActive(false);
	}

	public void DoPressed(){
		if(isOpen)return;
		if(!Singleton<DailyTaskMgr>.Instance.GetBoxIsReady(index))return;

		// The box is recorded as taken and saved before any currency is granted.
		Singleton<DailyTaskMgr>.Instance.SetDailyBoxGot(index);
		Singleton<DailyTaskMgr>.Instance.SaveDailyTaskRecorder();

		bg.sprite = open;

		Zombie3D.GameApp.GetInstance().GetGameState().Alert_cash(cash);
		Zombie3D.GameApp.GetInstance().GetGameState().Alert_diamond(dia);
		Zombie3D.GameApp.GetInstance().Save();

		Singleton<UIMgr>.Instance.ShowUIGetReward(cash,dia,string.Empty,string.Empty);

		((UIDaily)Singleton<UIMgr>.Instance.GetUI(UIPage.UIDaily)).RefreshPage();
		Zombie3D.GameApp.SendPageLog(false,UIPage.UIDaily.ToString(),UIPage.UIDaily.ToString()+"_btnBox",index.ToString());
	}
}
