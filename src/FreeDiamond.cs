/*
 * Plays a rewarded video for the configured slot; on success it grants 6 diamonds, shows the
 * reward popup, saves, and logs a page event named after the configured page.
 */
using Zombie3D;
using UnityEngine;

public class FreeDiamond : MonoBehaviour
{
    [CNName("位置参数")]
    public VideoID id;
    [CNName("所在界面")]
    public UIPage page;

    public void OnFreeDiamondPressed()
    {
        GameApp.DoVideo((int)id, delegate()
        {
            AdSuccess();
        }, null);
    }

    private void AdSuccess()
    {
        GameApp.GetInstance().GetGameState().Alert_diamond(6);
        UIMgr.Instance.ShowUIGetReward(0, 6, string.Empty, string.Empty);
        GameApp.GetInstance().Save();
        GameApp.SendPageLog(false, page.ToString(), page.ToString() + "_btnFreeDiamond", string.Empty);
    }
}
