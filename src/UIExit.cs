/*
 * Quit confirmation page: yes ends the application, while no or the back key hides this page
 * through UIMgr.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIExit : BaseUI
{
    public override void OnKeyBackPressed()
    {
        OnNoPressed();
    }

    public override void RefreshPage(params int[] param)
    {
    }

    public void OnYesPressed()
    {
        Application.Quit();
    }

    public void OnNoPressed()
    {
        Singleton<UIMgr>.Instance.HideUI(page, true);
    }

}
