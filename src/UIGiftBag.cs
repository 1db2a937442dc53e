/*
 * Shows a row of gift-bag offers and buys them through GameApp.DoCharge. Prices, descriptions and
 * the already-bought flags come from the game state. RefreshPage fills the rows, and one row index
 * is shared across the label, description, button and bought-marker arrays. A successful charge
 * records the purchase in the game state, then shows that row's marker and disables its button.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Zombie3D;

public class UIGiftBag : BaseUI
{
    public Text[] txtLable;
    public Text[] txtDesc;

    [CNName("解锁武器1")] private string[] _weapon01;
    [CNName("解锁武器2")] private string[] _weapon02;
    [CNName("钻石所得")] private int[] _diamondsGet;
    [CNName("金币所得")] private int[] _coinsGet;
    [CNName("价格")] private string[] _price;

    public string haveGet = "HAVE GET";

    public Button[] btnBuy;
    public GameObject[] havebuy;

    private string[] desc;

    public override void RefreshPage(params int[] param)
    {
        // Asks for an ad for this page with an empty callback, so its result is ignored.
        GameApp.ShowAdAndVideo((int)page, (result, adType, code, cdTime) => { });

        _weapon01 = GameApp.GetInstance().GetGameState().weapon01;
        _weapon02 = GameApp.GetInstance().GetGameState().weapon02;
        _diamondsGet = GameApp.GetInstance().GetGameState().diamondsGet;
        _coinsGet = GameApp.GetInstance().GetGameState().coinsGet;
        _price = GameApp.GetInstance().GetGameState().price;
        desc = GameApp.GetInstance().GetGameState().desc;

        // The loop runs to txtLable.Length, so every other UI array and game-state array must be
        // at least that long or indexing throws.
        for (int i = 0; i < txtLable.Length; i++)
        {
            txtLable[i].text = _price[i];
            txtDesc[i].text = desc[i];
            if (!GameApp.GetInstance().GetGameState().checkHaveGet(i))
            {
                havebuy[i].gameObject.SetActive(false);
            }
            else
            {
                havebuy[i].gameObject.SetActive(true);
                btnBuy[i].interactable = false;
            }
        }
    }

    public void OnclickBuy(int index)
    {
        // The row index is shifted by 10 for both charge ids, so row 0 charges as 10 and row 2 as
        // 12.
        GameApp.DoCharge(index + 10, true, index + 10, (int)UIPage.UIGiftBag, result =>
        {
            if (result)
            {
                OnSucessCallBack(index);
            }
            else
            {
                Singleton<UIMgr>.Instance.ShowUI(UIPage.UIShowTip, new int[] { 0, (int)TipType.BUY_FAIL });
            }
        });
    }

    public void OnSucessCallBack(int index)
    {
        // The purchase is stored in the game state first, so a later RefreshPage also shows this
        // row as bought.
        GameApp.GetInstance().GetGameState().SuccessBuyGift(index);
        havebuy[index].gameObject.SetActive(true);
        btnBuy[index].interactable = false;
    }

    public override void OnKeyBackPressed()
    {
        Singleton<UIMgr>.Instance.HideUI(page, true);
    }

    public void OnClosePressed()
    {
        Singleton<SoundManager>.Instance.PlayEffect(Singleton<ResourceConfigScript>.Instance.btnAudio);
        Singleton<UIMgr>.Instance.HideUI(page, true);
    }
}
