using UnityEngine;

namespace Zombie3D
{
    /// <summary>
    /// 无尽模式控制：the endless level's run ends here when the player is not revived.
    /// </summary>
    public class EndlessCtrl : MonoBehaviour
    {
        public void Fail()
        {
            GameApp.GetInstance().GetGameScene().PlayingState = PlayingState.GameLose;
            Singleton<UIMgr>.Instance.ShowUI(UIPage.UIEndlessAccount);
        }
    }
}
