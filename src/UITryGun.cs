/*
 * Weapon trial page: a caller stores a callback with SetConfirmCallBack, and pressing Try hides
 * the page and then invokes that callback.
 */
using UnityEngine;
using UnityEngine.UI;
public class UITryGun : BaseUI
{
    protected NoneParamDelegate confirm;
    public void OnTryPressed()
    {
        // The page is hidden before the callback runs, and a null callback is skipped.
        Singleton<UIMgr>.Instance.HideUI(page, true);
        if (confirm != null)
        {
            confirm();
        }
    }
    public void SetConfirmCallBack(NoneParamDelegate cb)
    {
        confirm = cb;
    }

    public override void OnKeyBackPressed()
    {

    }
    public override void RefreshPage(params int[] param)
    {
		Zombie3D.GameApp.ShowAdAndVideo((int)page, delegate(bool result, PushType adType, AdPlayResultCode code, int cdTime)
        {
            return;
        });
    }
}
