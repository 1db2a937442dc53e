/*
 * Runs a revive countdown: RefreshPage shows the starting time and disables the player, and Update
 * counts delay down each frame and, at zero, closes the page and either fails the endless run or
 * opens the fail page. The player can revive by spending 3 diamonds or by watching a video; both
 * paths restore GamePlaying, revive, re-enable the player and increment reviveNum. isStarted
 * pauses the countdown while the video plays.
 */
using UnityEngine;
using UnityEngine.UI;
using Zombie3D;

public class UIRevive : BaseUI
{
    /// <summary>
    /// Seconds remaining, decremented in place by Update; RefreshPage only displays it and does not
    /// restore it.
    /// </summary>
    public float delay;

    [CNName("计时音效")]
    public AudioClip tickSound;

    public Text time;

    protected bool isStarted = true;

    public override void RefreshPage(params int[] param)
    {
        this.time.text = this.delay.ToString();
        GameApp.ShowAdAndVideo((int)page, (bool result, PushType adType, AdPlayResultCode code, int cdTime) =>
        {
        });

        GameApp.GetInstance().GetGameScene().EnablePlayer(false);
        GameApp.SendPageLog(true, UIPage.UIInGame.ToString(), UIPage.UIRevive.ToString(), Singleton<DynamicData>.Instance.SelectLevel.ToString());
    }

    public void Update()
    {
        // Stops while paused for a video or once delay has been clamped to exactly zero, so the
        // timeout branch runs once.
        if (!this.isStarted || delay == 0)
        {
            return;
        }

        delay -= Time.deltaTime;
        // The cast truncates, so 4.7 seconds show as 4.
        this.time.text = ((int)delay).ToString();
        if (delay <= 0)
        {
            delay = 0;
            this.time.text = ((int)this.delay).ToString();
            Singleton<UIMgr>.Instance.HideUI(this.page, true);
            if (GameApp.GetInstance().GetGameScene().GetLevelTarget() == LevelTarget.ENDLESS)
            {
                GameApp.GetInstance().GetGameScene().GetEndlessCtrl().Fail();
            }
            else
            {
                Singleton<UIMgr>.Instance.ShowUI(UIPage.UIFail);
            }
        }
    }

    public void OnDiamondRevivePressed()
    {
        // A false return from the -3 change shows a DIAMOND_NOT_ENOUGH tip and leaves the page and
        // countdown running.
        if (!GameApp.GetInstance().GetGameState().Alert_diamond(-3))
        {
            Singleton<UIMgr>.Instance.ShowUI(UIPage.UIShowTip, new int[2] { 0, (int)TipType.DIAMOND_NOT_ENOUGH });
            return;
        }
        GameApp.GetInstance().GetGameScene().DoRevive();
        GameApp.GetInstance().GetGameScene().PlayingState = PlayingState.GamePlaying;
        Singleton<UIMgr>.Instance.HideUI(this.page, true);

        GameApp.GetInstance().GetGameScene().EnablePlayer(true);
        GameApp.SendPageLog(false, page.ToString(), page.ToString() + "_diamond", string.Empty);
        Singleton<DynamicData>.Instance.reviveNum++;
    }

    public void OnADRevivePressed()
    {
        // Pauses the countdown; the second delegate resumes it, while after a rewarded video the
        // countdown stays stopped and the page is hidden.
        this.isStarted = false;

        GameApp.DoVideo((int)VideoID.UIREVIVE, delegate
        {
            GameApp.GetInstance().GetGameScene().PlayingState = PlayingState.GamePlaying;
            GameApp.GetInstance().GetGameScene().DoRevive();
            Singleton<UIMgr>.Instance.HideUI(this.page, true);

            GameApp.GetInstance().GetGameScene().EnablePlayer(true);
            GameApp.SendPageLog(false, page.ToString(), page.ToString() + "_ad", string.Empty);
            Singleton<DynamicData>.Instance.reviveNum++;
        }, delegate { this.isStarted = true; });

    }

    /// <summary>
    /// Left empty, so the back key cannot dismiss the revive choice.
    /// </summary>
    public override void OnKeyBackPressed()
    {

    }
}
