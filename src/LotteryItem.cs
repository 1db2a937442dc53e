/*
 * Runs a vertical slot reel. Update scrolls the reward rows upward and recycles the top row to the
 * bottom, while DoStart picks the winning row, speeds the reel up and starts the stop sequence.
 * DoPause lets it spin at least 3 seconds, waits until the winning row is third in the list, then
 * halts and snaps the rows into place. setUIEnable grants the prize half a second later through
 * ShowResult. isDrawing marks a draw whose prize is not yet granted, and OnDisable uses it to
 * finish such a draw at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Zombie3D;

public class LotteryItem : MonoBehaviour {
    public List<RectTransform> allRewards;


    // 各指针出现概率
    public int[] probability;
    // 指针下标
    public int index;

    public AudioClip spin;
    public AudioClip Stop;
    public AudioClip reward;

    public UILottery ui;
    #region 私有变量
    protected bool isStart = false;
    // 抽奖已开始、奖励尚未发放
    protected bool isDrawing = false;
    // 机械音
    protected AudioSource spinAudio;
    // 旋转速度
    protected float moveSpeed = 0;

    // 停止的下标
    protected int stopIndex = 0;
    // 目标速度
    protected float targetSpeed = 3000;

    // 特定次数的固定结果
    public int[,] gunPos = new int[2, 3] {
        { 10,2,10 },
        { 2,10,9 },
    };

    #endregion
    void Update()
    {
        if (isStart)
        {
            // Eases speed toward targetSpeed; at 60 fps each frame closes about a sixth of the
            // gap, so speed is near 3000 within about half a second.
            moveSpeed = Mathf.Lerp(moveSpeed, targetSpeed, 10 * Time.deltaTime);
        }

        // Rows keep moving at moveSpeed even when isStart is false; only setting moveSpeed to 0
        // stops them.
        for (int i = 0; i < allRewards.Count; i++)
        {
            Vector2 pos = allRewards[i].anchoredPosition;
            allRewards[i].anchoredPosition = new Vector2(0, pos.y + moveSpeed * Time.deltaTime);
        }

        // Once the top row passes y 254 it is placed one row-height below the last row and moved
        // to the list end, which keeps list order matching top-to-bottom order; at most one row
        // wraps per frame.
        if (allRewards[0].anchoredPosition.y > 254)
        {
            allRewards[0].anchoredPosition = new Vector2(0, allRewards[allRewards.Count - 1].anchoredPosition.y - allRewards[0].sizeDelta.y);
            allRewards.Add(allRewards[0]);
            allRewards.RemoveAt(0);
        }
    }

    /// <summary>
    /// 开始随机摇动
    /// </summary>
    public void DoStart(int _times, int index)
    {
        // 根据参数确定结果
        if (_times == 40)
        {
            // Draw counts 40 and 80 take a fixed row from gunPos by column index, which must be 0
            // to 2; here index is the parameter, not the field of the same name.
            stopIndex = gunPos[0, index];
        }
        else if (_times == 80)
        {
            stopIndex = gunPos[1, index];
        }
        else
        {
            // probability works as cumulative limits when its values rise: the first i with
            // randNum <= probability[i] wins, so with {30, 60, 99} a roll of 45 picks 1. If no
            // limit is reached, stopIndex keeps its previous value.
            int randNum = UnityEngine.Random.Range(0, 100);
            for (int i = 0; i < probability.Length; i++)
            {
                if (randNum <= probability[i])
                {
                    stopIndex = i;
                    UnityEngine.Debug.Log("stopIndex = " + stopIndex);
                    break;
                }
            }
        }

        isStart = true;
        isDrawing = true;

        // 播放机械声
        spinAudio = Singleton<SoundManager>.Instance.PlayEffect(spin, true);

        // 更新抽奖任务的进度
        Singleton<DailyTaskMgr>.Instance.AddDailyTaskNum(DailyTask.LOTTERY, 1, true);

        // Stays disabled until setUIEnable runs after the reel stops, or the reel is hidden.
        ui.SetBtnEnable(index, false);

        StartCoroutine(DoPause());
    }

    IEnumerator DoPause()
    {
        yield return new WaitForSeconds(3);
        UnityEngine.Debug.Log("stopIndex = " + stopIndex);
        // allRewards[2] is the third row from the top, the one the final tween moves to y 0; yield
        // return 1 just waits one frame.
        while (allRewards[2].gameObject.name != string.Format("Item{0}", stopIndex))
        {
            yield return 1;
        }

        // Zeroing speed here keeps Update from shifting rows while they tween into place.
        moveSpeed = 0;

        isStart = false;

        if (spinAudio != null)
        {
            spinAudio.Stop();
            spinAudio = null;
        }

        Singleton<SoundManager>.Instance.PlayEffect(Stop);

        StartCoroutine(setUIEnable(allRewards[2].GetComponent<LotteryItemInfo>()));

        for (int i = 0; i < allRewards.Count; i++)
        {
            // Row i goes to height * (2 - i), using row 0's height for every row: with height 100,
            // rows 0 to 3 land at 200, 100, 0 and -100.
            allRewards[i].DOLocalMove(new Vector3(0, allRewards[0].sizeDelta.y * (2 - i), 0), 0.4f).SetEase(Ease.OutBounce);
        }
    }

    IEnumerator setUIEnable(LotteryItemInfo info)
    {
        yield return new WaitForSeconds(0.5f);
        isDrawing = false;
        // This uses the field index, while DoStart disabled the button for its parameter index.
        ui.SetBtnEnable(index, true);
        Singleton<SoundManager>.Instance.PlayEffect(reward);

        ShowResult(info);
    }

    void ShowResult(LotteryItemInfo info)
    {
        // Cash and diamond amounts go to Alert_cash or Alert_diamond, are shown in a tip with the
        // amount and TipType, and are saved. A gun marks the first weapon whose Name matches
        // gunName as Owned and saves; nothing is saved if none matches, and other types grant
        // nothing.
        switch (info.type)
        {
            case LotteryType.CASH:
                Zombie3D.GameApp.GetInstance().GetGameState().Alert_cash(info.num);
                Singleton<UIMgr>.Instance.ShowUI(UIPage.UIShowTip, new int[] { info.num, (int)TipType.CASH});
                Zombie3D.GameApp.GetInstance().Save();
                break;
            case LotteryType.DIAMOND:
                Zombie3D.GameApp.GetInstance().GetGameState().Alert_diamond(info.num);
                Singleton<UIMgr>.Instance.ShowUI(UIPage.UIShowTip, new int[] { info.num, (int)TipType.DIAMOND});
                Zombie3D.GameApp.GetInstance().Save();
                break;
            case LotteryType.GUN:
                List<Weapon> weaponList = Zombie3D.GameApp.GetInstance().GetGameState().GetWeapons();
                foreach (Weapon weapon in weaponList)
                {
                    if (weapon.Name == info.gunName)
                    {
                        weapon.Exist = WeaponExistState.Owned;
                        Zombie3D.GameApp.GetInstance().Save();
                        break;
                    }
                }
                break;
        }
    }

    public void OnDestroy()
    {
        if (spinAudio != null)
        {
            spinAudio.Stop();
            spinAudio = null;
        }
    }

    public void OnDisable()
    {
        if (spinAudio != null)
        {
            spinAudio.Stop();
            spinAudio = null;
        }
        // Hiding the reel stops its coroutines, so a draw still under way ends here: the buttons
        // come back and the prize it stops on is granted.
        if (isDrawing)
        {
            // Clearing both flags and the speed leaves the rows where they are, without the snap
            // tween.
            isDrawing = isStart = false;
            moveSpeed = 0;
            ui.SetBtnEnable(index, true);
            // The prize is the row named Item{stopIndex}, found by name since the rows may not
            // have reached their stop order.
            ShowResult(allRewards.Find(r => r.name == string.Format("Item{0}", stopIndex)).GetComponent<LotteryItemInfo>());
        }
    }
}
