/*
 * One slot in a day-by-day login reward row. Awake works out today's login day from SignManager
 * and this slot's index from the object name, sets the amount text and icon, and for gun rewards
 * finds the named weapon. OnEnable compares the two to show the slot as received, claimable or
 * locked. OnclickReward grants cash, diamonds or a gun, shows the reward popup, marks the slot
 * received, advances SignManager's state and saves.
 */
using Zombie3D;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class DayReward : MonoBehaviour
{
    [CNName("奖励类型")]
    public TipType type;
    [CNName("奖励内容")]
    public string rewardContent;
    public Text DayNum;
    public Text RewardConut;
    public Image imgReward;
    public Image imgToday;
    public GameObject btnClose;
    public Image Imgbtn;
    public Sprite[] btnArray;
    int loginDayNum;
    int current;
    private GameObject button;

    protected Weapon wp;

    void Awake()
    {
        button = transform.Find("Button").gameObject;
        // Once today's reward is gotten the count already points at tomorrow, so today is one back.
        loginDayNum = SignManager.Instance.nAlreadyLoginDayNum - (SignManager.Instance.bIsLoginRewardGotten ? 1 : 0);
        // Parses everything after the name's third character; for a name ending in "3" after three
        // leading characters, current is 2, so this slot matches login day 3.
        current = int.Parse(this.gameObject.name.Substring(3)) - 1;
		if (type != TipType.BUYGUN)
		{
			// Non-gun rewards must hold integer text, since int.Parse throws otherwise;
			// re-printing the parsed value writes "050" as "+50".
			RewardConut.text = "+" + int.Parse(rewardContent).ToString();
		}

        if(type == TipType.BUYGUN)
        {
            // Keeps the first weapon whose name matches; if none matches, the field stays null.
            List<Weapon> weaponList = GameApp.GetInstance().GetGameState().GetWeapons();
            foreach(Weapon wp in weaponList)
            {
                if(wp.Name == rewardContent)
                {
                    this.wp = wp;
                    break;
                }
            }
        }
        // Gun rewards keep whatever sprite the image already has.
        switch (type)
        {
            case TipType.CASH:
                imgReward.sprite = ResourceConfigScript.Instance.coinIcon;
                break;
            case TipType.DIAMOND:
                imgReward.sprite = ResourceConfigScript.Instance.diamondIcon;
                break;
        }
    }

    void OnEnable()
    {
        // Earlier slots show as received: with loginDayNum 4, slots with current 0 to 2 pass 4 >
        // current + 1.
        if (loginDayNum > current + 1)
        {
            DayNum.text = "RECEIVED";
            Imgbtn.gameObject.SetActive(false);
        }
        // Only the slot where loginDayNum equals current + 1 is today's; all others are locked and
        // lose the today marker.
        if (loginDayNum != current + 1)
        {
            button.GetComponent<Button>().interactable = false;
            imgToday.gameObject.SetActive(false);
        }
        else
        {
            if (!SignManager.Instance.bIsLoginRewardGotten)
            {
                Imgbtn.sprite = btnArray[1];
                button.GetComponent<Button>().interactable = true;
            }
            else
            {
                DayNum.text = "RECEIVED";
                Imgbtn.sprite = btnArray[0];
				button.GetComponent<Button>().interactable = false;
                Imgbtn.gameObject.SetActive(false);
            }
            imgToday.gameObject.SetActive(true); 
        }

    }

    public void OnclickReward()
    {
        // sound
        SoundManager.Instance.PlayEffect(ResourceConfigScript.Instance.btnAudio);
       
        switch (type)
        {
            case TipType.CASH:
                GameApp.GetInstance().GetGameState().Alert_cash(int.Parse(rewardContent));
                UIMgr.Instance.ShowUIGetReward(int.Parse(rewardContent), 0,string.Empty, string.Empty);
                break;
            case TipType.DIAMOND:
                GameApp.GetInstance().GetGameState().Alert_diamond(int.Parse(rewardContent));
                UIMgr.Instance.ShowUIGetReward(0, int.Parse(rewardContent), string.Empty, string.Empty);
                break;
            case TipType.BUYGUN:
                // Looks the weapon up again by name rather than using the one cached in Awake.
                Weapon wp = GameApp.GetInstance().GetGameState().GetWeaponByName(rewardContent);
                wp.Exist = WeaponExistState.Owned;
                UIMgr.Instance.ShowUIGetReward(0, 0, rewardContent, string.Empty);
                break;
            default:
                break;
        }
        DayNum.text = "RECEIVED";
        btnClose.SetActive(true);
        
		button.GetComponent<Button>().interactable = false;
        Imgbtn.sprite = btnArray[0];
        Imgbtn.gameObject.SetActive(false);

        // Sets the flag and advances the count together, so on the next day the next slot becomes
        // the claimable one.
        SignManager.Instance.bIsLoginRewardGotten = true;
        SignManager.Instance.nAlreadyLoginDayNum += 1;

        // Persists the grant and SignManager's new state together.
        GameApp.GetInstance().Save();
    }

   

}
