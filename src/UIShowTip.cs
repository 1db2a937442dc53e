using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Zombie3D;

public class UIShowTip : BaseUI
{

    public Text num;
    public Image icon;
    public GameObject tip;
    public Text videoCD;
    public Text videoMax;
    public Text buyFail;
    public Text tipMsg;

    public void OnActionOver()
    {
        DestroyImmediate(gameObject);
    }

    public override void RefreshPage(params int[] param)
    {
        // param[0] is the amount or seconds and param[1] picks the mode, so at least two values
        // are required or indexing throws.
        if (param[1] == (int)TipType.BUYGUN)
        {
            // BUYGUN only swaps the sprite and never activates the icon or amount.
            icon.sprite = ResourceConfigScript.Instance.gunSprite[10];
        }
        else if (param[1] == (int)TipType.DIAMOND_NOT_ENOUGH)
        {
            tip.SetActive(true);
        }
        else if (param[1] == (int)TipType.VIDEO_CD)
        {
            videoCD.gameObject.SetActive(true);
            videoCD.text = "Please wait, " + param[0] + " seconds to watch again!";
        }
        else if (param[1] == (int)TipType.VIDEO_MAX)
        {
            videoMax.gameObject.SetActive(true);
        }
        else if (param[1] == (int)TipType.BUY_FAIL)
        {
            buyFail.gameObject.SetActive(true);
        }
        else if (param[1] == (int)TipType.TIP_MSG)
        {
            tipMsg.gameObject.SetActive(true);
        }
        else
        { 
            num.gameObject.SetActive(true);
            icon.gameObject.SetActive(true);
            num.text = param[0].ToString();
            // Reached for any mode not matched above, so values other than CASH show the diamond
            // icon.
            icon.sprite = param[1] == (int)TipType.CASH ?
                ResourceConfigScript.Instance.coinIcon : ResourceConfigScript.Instance.diamondIcon;
        }

        // Runs for every mode, so each popup asks for an advert; the callback ignores the result.
        GameApp.ShowAdAndVideo((int)page, (result, adType, code, cdTime) => {
        });
    }

    /// <summary>
    /// Call before TIP_MSG, which only shows this text.
    /// </summary>
    public void InitTipMsg(string msg)
    {
        tipMsg.text = msg;
    }

    public override void OnKeyBackPressed()
    {
       
    }

}
