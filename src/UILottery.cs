/*
 * Runs the lottery page with three slots. Each slot can be spun for free, for diamonds or after a
 * video, and every path raises the shared lotteryTimes counter before passing the new value to
 * that slot's LotteryItem. RefreshPage asks TimeMgr for each slot's state and shows either its
 * free or its diamond button. SetBtnEnable locks a slot's buttons and the back button while spins
 * run, and a self-restarting coroutine blinks the lamp images.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zombie3D;

public class UILottery : BaseUI
{
    public Sprite on;

    public Sprite off;

    public LotteryItem[] allLotteryItems;

    public GameObject[] freeBtn;

    public GameObject[] diaBtn;

    public GameObject[] adBtn;

    public Button btnBack;

    /// <summary>
    /// One entry per slot, filled by RefreshPage from TimeMgr; the loop there also indexes freeBtn
    /// and diaBtn with the same index, so those arrays need at least three entries.
    /// </summary>
    protected int[] lotteryState = new int[3];

    public List<Image> allLights;

    protected int lightCount;

    /// <summary>
    /// Number of slots currently locked by SetBtnEnable(false); the back button comes back only
    /// when this returns to zero.
    /// </summary>
    protected int LotteryNum;

    public void OnLotteryItemPressed(int index) {
        // Only the free path calls DoLottery and then RefreshPage, which rereads every slot's
        // state from TimeMgr to choose the free or diamond button.
        Singleton<TimeMgr>.Instance.DoLottery(index);
        LotteryItem item = allLotteryItems[index];
        GameState state = GameApp.GetInstance().GetGameState();
        int nextTimes = state.lotteryTimes + 1;
        state.lotteryTimes = nextTimes;
        item.DoStart(nextTimes, index);
        RefreshPage(new int[0]);
        GameApp.SendPageLog(false, UIPage.UILottery.ToString(), UIPage.UILottery.ToString() + "_btnFree", string.Empty);
    }

    public void OnDiaPressed(int index) {
        // The spin runs only when Alert_diamond(-3) returns true; otherwise nothing happens.
        if (GameApp.GetInstance().GetGameState().Alert_diamond(-3)) {
            LotteryItem item = allLotteryItems[index];
            GameState state = GameApp.GetInstance().GetGameState();
            int nextTimes = state.lotteryTimes + 1;
            state.lotteryTimes = nextTimes;
            item.DoStart(nextTimes, index);
            GameApp.SendPageLog(false, UIPage.UILottery.ToString(), UIPage.UILottery.ToString() + "_btnDiamond", string.Empty);
        }
    }

    public void OnAdPressed(int index) {
        // The spin runs later, inside the callback handed to DoVideo, not at once; index is
        // captured by the closure.
        GameApp.DoVideo((int)VideoID.UILottery, delegate {
            LotteryItem item = allLotteryItems[index];
            GameState state = GameApp.GetInstance().GetGameState();
            int nextTimes = state.lotteryTimes + 1;
            state.lotteryTimes = nextTimes;
            item.DoStart(nextTimes, index);
            GameApp.SendPageLog(false, UIPage.UILottery.ToString(), UIPage.UILottery.ToString() + "_btnAD", string.Empty);
            },null
        );
    }

    // Started once: RefreshPage runs again after every free spin, and a second chain of
    // DoLights would flip the lights twice per tick.
    void Start() {
        base.StartCoroutine(DoLights());
    }

    public override void RefreshPage(params int[] param) {
        for (int i = 0; i < lotteryState.Length; i++) {
            lotteryState[i] = Singleton<TimeMgr>.Instance.GetLotteryState(i);
            // State 0 shows the free button; any other value shows the diamond button instead.
            freeBtn[i].SetActive(lotteryState[i] == 0);
            diaBtn[i].SetActive(lotteryState[i] != 0);
        }
        GameApp.ShowAdAndVideo((int)page, delegate {
        });
    }

    /// <summary>
    /// Calls must pair up: disabling slots 0 and 1 gives LotteryNum 2, enabling slot 0 gives 1 with
    /// back still off, and enabling slot 1 gives 0 and turns back on.
    /// </summary>
    public void SetBtnEnable(int index, bool isEnable) {
        freeBtn[index].GetComponent<Button>().interactable = isEnable;
        diaBtn[index].GetComponent<Button>().interactable = isEnable;
        adBtn[index].GetComponent<Button>().interactable = isEnable;
        if (!isEnable) {
            btnBack.interactable = false;
            LotteryNum++;
        } else {
            LotteryNum--;
            if (LotteryNum == 0) {
                btnBack.interactable = true;
            }
        }
    }

    private IEnumerator DoLights() {
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < allLights.Count; i++) {
            // With lightCount 0 even indices are on and odd ones off, with lightCount 1 the
            // reverse, so each half-second tick swaps the two groups.
            if (i % 2 == lightCount % 2)
                allLights[i].sprite = on;
            else
                allLights[i].sprite = off;
        }
        lightCount++;
        base.StartCoroutine(DoLights());
        yield break;
    }

    public override void OnKeyBackPressed() {
        Singleton<SoundManager>.Instance.PlayEffect(Singleton<ResourceConfigScript>.Instance.btnAudio);
        // UIMgr removes this page from its collections and destroys its object.
        Singleton<UIMgr>.Instance.HideUI(page, true);
    }
}
