/*
 * Sign-in reward page that hides its close button while the login reward is unclaimed, requests an
 * ad when refreshed, and hides itself through UIMgr when either button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
public class UISign : BaseUI
{
    public DayReward[] days;
    public GameObject btnclose;
    void Awake(){
        // This runs once, when the object wakes, so claiming the reward later does not show the
        // button again from here.
        if(!SignManager.Instance.bIsLoginRewardGotten){
            btnclose.SetActive(false);
        }
    }
    public void OnBackPressed()
    {
        Singleton<SoundManager>.Instance.PlayEffect(Singleton<ResourceConfigScript>.Instance.btnAudio);
        Singleton<UIMgr>.Instance.HideUI(page, true);
    }
    public void OnClickGet()
    {
        Singleton<UIMgr>.Instance.HideUI(page, true);
    }
    public override void RefreshPage(params int[] param)
    {
		Zombie3D.GameApp.ShowAdAndVideo((int)page, delegate(bool result, PushType adType, AdPlayResultCode code, int cdTime)
        {
            return;
        });
    }
    public override void OnKeyBackPressed()
    {

    }
}
