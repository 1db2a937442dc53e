/*
 * Shows a shortage dialog in one of three modes chosen by the first RefreshPage argument: not
 * enough cash, not enough diamonds, or a gun purchase confirmation. RefreshPage stores the mode in
 * tipType, shows the matching tip object and relabels the two buttons, and every button handler
 * then branches on that stored mode. In the cash and diamond modes the first button plays a
 * rewarded video that grants currency, shows a tip and saves, and the second button opens the
 * shop. In gun mode the first button closes the dialog and the second runs a callback set through
 * SetConfirmCallBack.
 */
using UnityEngine;
using UnityEngine.UI;
using Zombie3D;

public class UINotEnough : BaseUI
{
    [CNName("金币不足提示")]
    public GameObject cashTip;

    [CNName("钻石不足提示")]
    public GameObject diamondTip;

    [CNName("买枪提示")]
    public GameObject buyGunTip;

    /// <summary>
    /// In cash mode this is recomputed before every grant, so the inspector value is replaced
    /// there; the diamond reward uses addDiaNum exactly as set.
    /// </summary>
    [CNName("广告增加金币数")]
    public int addCashNum;

    [CNName("广告增加钻石数")]
    public int addDiaNum;

    [CNName("按钮文本1")]
    public Text btnText1;

    [CNName("按钮文本2")]
    public Text btnText2;

    /// <summary>
    /// Set by RefreshPage and read by every button handler, so RefreshPage must run before any
    /// press is handled.
    /// </summary>
    protected TipType tipType;

    /// <summary>
    /// Invoked only by OnShopPressed in gun mode, after the dialog is hidden; a null callback is
    /// skipped.
    /// </summary>
    public NoneParamDelegate ConfirmCallBack;

    public override void RefreshPage(params int[] param)
    {
        // param[0] must be present and hold a TipType value; an empty array throws here.
        this.tipType = (TipType)param[0];
        this.cashTip.SetActive(tipType == TipType.CASH);
        this.diamondTip.SetActive(tipType == TipType.DIAMOND);
        this.buyGunTip.SetActive(tipType == TipType.BUYGUN);

        if (tipType == TipType.BUYGUN)
        {
            btnText1.text = "CANCEL";
            btnText2.text = "BUY";
        }
        else
        {
            btnText1.text = "FREE";
            btnText2.text = "SHOP";
        }

        // The result callback is empty, so this page ignores the outcome of the ad request.
        GameApp.ShowAdAndVideo((int)page, (bool result, PushType adType, AdPlayResultCode code, int cdTime) =>
        {
        });
    }

    public void OnAdPressed()
    {
        // In gun mode the first button is CANCEL and only closes the dialog.
        if (tipType == TipType.BUYGUN)
        {
            OnClosePressed();
            return;
        }
        // The first delegate runs when the video rewards; the branches inside read tipType as it
        // is at that moment.
        GameApp.DoVideo((int)VideoID.UINOTENOUGH, delegate
        {
            Singleton<UIMgr>.Instance.HideUI(page, true);

            if (tipType == TipType.CASH)
            {
                // The cash reward follows progress: 1000 with no level complete, otherwise 1.8
                // times the reward of the level indexed by the completed count, truncated, e.g. a
                // reward of 250 gives 450.
                int completeLevelNum = GameApp.GetInstance().GetGameState().GetCompleteLevelNum();
                if(completeLevelNum==0)
                {
                    addCashNum=1000;
                }
                else
                {
                    LevelCfg config = GameApp.GetInstance().GetGameState().GetLevelData(completeLevelNum);
                    addCashNum = (int)(config.reward*1.8f);
                }
                
                GameApp.GetInstance().GetGameState().Alert_cash(addCashNum);
                // The second value of the tip array selects the currency shown: cash here, diamonds
                // below.
                Singleton<UIMgr>.Instance.ShowUI(UIPage.UIShowTip, new int[2] { addCashNum, (int)TipType.CASH });
                GameApp.GetInstance().Save();
            }
            else if (tipType == TipType.DIAMOND)
            {
                GameApp.GetInstance().GetGameState().Alert_diamond(addDiaNum);
                Singleton<UIMgr>.Instance.ShowUI(UIPage.UIShowTip, new int[2] { addDiaNum, (int)TipType.DIAMOND });
                GameApp.GetInstance().Save();
            }
            else if (tipType == TipType.BUYGUN)
            {

            }
        }, null);
    }

    /// <summary>
    /// In cash or diamond mode this swaps the dialog for the shop; in gun mode it hides the dialog
    /// before calling the callback. Any other mode does nothing.
    /// </summary>
    public void OnShopPressed()
    {
        if (this.tipType == TipType.CASH || this.tipType == TipType.DIAMOND)
        {
            Singleton<UIMgr>.Instance.HideUI(page, true);
            Singleton<UIMgr>.Instance.ShowUI(UIPage.UIShop);
        }
        else if (this.tipType == TipType.BUYGUN)
        {
            Singleton<UIMgr>.Instance.HideUI(page, true);
            if(ConfirmCallBack!=null)
                ConfirmCallBack();
        }
    }

    public void OnClosePressed()
    {
        Singleton<SoundManager>.Instance.PlayEffect(Singleton<ResourceConfigScript>.Instance.btnAudio);
        Singleton<UIMgr>.Instance.HideUI(page, true);
    }

    public void SetConfirmCallBack(NoneParamDelegate cb)
    {
        ConfirmCallBack = cb;
    }

    /// <summary>
    /// Behaves like the close button, including the click sound.
    /// </summary>
    public override void OnKeyBackPressed()
    {
        OnClosePressed();
    }
}
