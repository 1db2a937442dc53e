/*
 * Presents a gift offer: either a free bundle of 6 diamonds and 7500 cash unlocked by a rewarded
 * video, or one of six purchasable gifts whose contents are read from parallel arrays in the game
 * state. RefreshPage picks index, with -1 meaning the free bundle, and ReflashUI fills the icons,
 * texts and buttons from it. The buy button starts a charge with the slot offset by 10 and, on
 * success, records the gift through SuccessBuyGift and closes; a failed charge shows a tip
 * instead.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Zombie3D;

public class UIPushGift : BaseUI
{
    public Sprite[] imageArray;
    public Sprite[] giftImage;
    public Sprite[] giftTitleImage;
    /// <summary>
    /// -1 selects the video bundle and 0 to 5 a gift slot; shared by ReflashUI and OnBuyPressed.
    /// </summary>
    private int index;
    public GameObject btnBuy;
    public GameObject btnAd;
    public Image Img01;
    public Image Img02;

    public Image curGiftImg;
    public Image curTitleImg;
    public Text txt01;
    public Text txt02;
    public Text price;
    public Text des;

    public override void RefreshPage(params int[] param)
    {

        GameApp.ShowAdAndVideo((int)page, (bool result, PushType adType, AdPlayResultCode code, int cdTime) =>
        {
        });
        if (!chechAllGiftHaveGot())
        {
            // Integer Random.Range excludes its upper bound, so this yields -1 to 5, giving the
            // free bundle a one in seven chance while any gift is unbought.
            index = Random.Range(-1, 6);
        }
        else
        {
            // With every gift already bought only the free bundle is offered.
            index = -1;
        }
        ReflashUI();

    }
    /// <summary>
    /// Checks slots 0 to 5 in order and returns false at the first one not yet got.
    /// </summary>
    public bool chechAllGiftHaveGot()
    {
        for (int i = 0; i < 6; i++)
        {
            if (!GameApp.GetInstance().GetGameState().checkHaveGet(i))
            {
                return false;
            }
        }
        return true;
    }
    public void ReflashUI()
    {
        if (index == -1)
        {
            txt01.gameObject.SetActive(true);
            txt02.gameObject.SetActive(true);


            Img01.sprite = imageArray[0];
            txt01.text = "+6";
            Img02.sprite = imageArray[1];
            txt02.text = "+7500";
            btnAd.SetActive(true);
            btnBuy.SetActive(false);


        }
        else
        {

            btnAd.SetActive(false);
            btnBuy.SetActive(true);
            // Rerolls among 0 to 5 until an unbought slot is found; when reached from RefreshPage
            // at least one such slot exists, which lets the loop end.
            while (GameApp.GetInstance().GetGameState().checkHaveGet(index))
            {
                index = Random.Range(0, 6);
            }
            price.text = GameApp.GetInstance().GetGameState().price[index];
            // The first icon shows coins if the slot grants any, else diamonds, else the weapon01
            // gun with its count text hidden.
            if (GameApp.GetInstance().GetGameState().coinsGet[index] > 0)
            {
                txt01.gameObject.SetActive(true);
                txt01.text = "+" + GameApp.GetInstance().GetGameState().coinsGet[index];
                Img01.sprite = imageArray[0];
            }
            else if (GameApp.GetInstance().GetGameState().diamondsGet[index] > 0)
            {
                txt01.gameObject.SetActive(true);
                txt01.text = "+" + GameApp.GetInstance().GetGameState().diamondsGet[index];
                Img01.sprite = imageArray[1];
            }
            else
            {
                txt01.gameObject.SetActive(false);
                Img01.sprite = GetSpriteGun(GameApp.GetInstance().GetGameState().weapon01[index]);
            }
            txt02.gameObject.SetActive(false);
            des.text = GameApp.GetInstance().GetGameState().desc[index];
            curGiftImg.sprite = giftImage[index];
            // A slot may have no title sprite; a null entry hides the title image.
            if (null != giftTitleImage[index])
            {
                curTitleImg.gameObject.SetActive(true);
                curTitleImg.sprite = giftTitleImage[index];
            }
            else
            {
                curTitleImg.gameObject.SetActive(false);
            }
            Img02.sprite = GetSpriteGun(GameApp.GetInstance().GetGameState().weapon02[index]);
        }
    }
    /// <summary>
    /// Linear search over the weapon list by exact name; returns null when no weapon matches.
    /// </summary>
    public Sprite GetSpriteGun(string name)
    {
        List<Weapon> list = GameApp.GetInstance().GetGameState().GetWeapons();
        foreach (Weapon weapon in list)
        {
            if (weapon.Name == name)
                return weapon.GunSprite;
        }
        return null;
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
    public void OnclickAd()
    {
        Singleton<SoundManager>.Instance.PlayEffect(Singleton<ResourceConfigScript>.Instance.btnAudio);

        // On reward both currencies are granted and saved before two tips, one per currency, are
        // shown and the page closes.
        GameApp.DoVideo((int)VideoID.UIPUSHGIFT, delegate
        {
            GameApp.GetInstance().GetGameState().Alert_diamond(6);
            GameApp.GetInstance().GetGameState().Alert_cash(7500);
            GameApp.GetInstance().Save();
            // Two tips are shown, one for the diamonds and one for the cash.
            Singleton<UIMgr>.Instance.ShowUI(UIPage.UIShowTip, new int[] { 6, (int)TipType.DIAMOND });
            Singleton<UIMgr>.Instance.ShowUI(UIPage.UIShowTip, new int[] { 7500, (int)TipType.CASH });
            this.OnClosePressed();
        }, null);
    }
    public void OnBuyPressed()
    {
        Singleton<SoundManager>.Instance.PlayEffect(Singleton<ResourceConfigScript>.Instance.btnAudio);
        // Both numeric ids are the slot plus 10, e.g. slot 2 passes 12; the callback reads index
        // when it runs.
        GameApp.DoCharge(index + 10, true, index + 10, (int)UIPage.UIPushGift, (bool result) =>
        {
            if (result == true)
            {
                GameApp.GetInstance().GetGameState().SuccessBuyGift(index);
                this.OnClosePressed();
            }
            else
            {
                // After a failed charge the page stays open behind the BUY_FAIL tip.
                Singleton<UIMgr>.Instance.ShowUI(UIPage.UIShowTip, new int[2] { 0, (int)TipType.BUY_FAIL });
            }
        });
    }
}
