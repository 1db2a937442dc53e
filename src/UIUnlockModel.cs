/*
 * Mode-unlock notice: RefreshPage reads a 1-based mode index from param[0] to pick an icon and
 * caption, and both buttons play the click sound and hide the page.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIUnlockModel : BaseUI
{
    public Image iconImage;
    public Text centerTxt;

    private string[] desc = new string[3] { "BOUNTY TASK  UNLOCK", "DEFENSE  UNLOCK", "UNDEAD ARENA  UNLOCK" };

    public void OnBackPressed()
    {
        Singleton<SoundManager>.Instance.PlayEffect(Singleton<ResourceConfigScript>.Instance.btnAudio);
        Singleton<UIMgr>.Instance.HideUI(page, true);
    }
    public void OnClickGet()
    {
        Singleton<SoundManager>.Instance.PlayEffect(Singleton<ResourceConfigScript>.Instance.btnAudio);
        Singleton<UIMgr>.Instance.HideUI(page, true);
    }
    public override void RefreshPage(params int[] param)
    {
		Zombie3D.GameApp.ShowAdAndVideo((int)page, delegate(bool result, PushType adType, AdPlayResultCode code, int cdTime)
        {
            return;
        });
        // param[0] must be 1 to 3 to fit desc; for example, 2 shows modelIcon[1] with "DEFENSE
        // UNLOCK".
        iconImage.sprite = Singleton<ResourceConfigScript>.Instance.modelIcon[param[0] - 1];
        centerTxt.text = desc[param[0] - 1];
    }
    public override void OnKeyBackPressed()
    {
        // The hardware back key behaves exactly like the Get button.
        OnClickGet();
    }
}
