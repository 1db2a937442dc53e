/*
 * Runs a step-by-step tutorial overlay on top of the gun selection UI. RefreshPage shows the panel
 * for step 1 to 4 given in its first parameter. For steps 2 to 4 it also moves a named live button
 * (gun1, upgrade or btnStart) under that step's panel, so the real control shows above the
 * overlay. The click handlers move from one step to the next and hand buttons back or pass them
 * on, and both close buttons hide the page through UIMgr.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITeach : BaseUI
{
    public GameObject step01;
    public GameObject step02;
    public GameObject step03;
    public GameObject step04;

    public void OnBackPressed()
    {
        Singleton<SoundManager>.Instance.PlayEffect(Singleton<ResourceConfigScript>.Instance.btnAudio);
        Singleton<UIMgr>.Instance.HideUI(page, true);
    }

    public void OnClickGet()
    {
        Singleton<UIMgr>.Instance.HideUI(page, true);
    }

    /// <summary>
    /// param must hold at least one value, or param[0] throws; values other than 1 to 4 activate no
    /// step.
    /// </summary>
    public override void RefreshPage(params int[] param)
    {
             // The callback ignores every result, so the tutorial goes on whatever the ad outcome.
             Zombie3D.GameApp.ShowAdAndVideo((int)page, (result, adType, code, cdTime) =>
             {
             });

        switch (param[0])
        {
            case 1:
                step01.SetActive(true);
                break;
            case 2:
                step02.SetActive(true);
                // SetParent keeps the world position by default, which changes the local layout
                // values. Saving pivot, size and anchored position first and writing them back
                // keeps the same numbers under the step panel, with scale reset to one.
                var rectTransform = GameObject.Find("gun1").GetComponent<RectTransform>();
                var pivot = rectTransform.pivot;
                var sizeDelta = rectTransform.sizeDelta;
                var anchoredPosition3D = rectTransform.anchoredPosition3D;
                rectTransform.SetParent(step02.transform);
                rectTransform.localScale = Vector3.one;
                rectTransform.sizeDelta = sizeDelta;
                rectTransform.pivot = pivot;
                rectTransform.anchoredPosition3D = anchoredPosition3D;
                break;
            case 3:
                step03.SetActive(true);
                var rectTransform2 = GameObject.Find("upgrade").GetComponent<RectTransform>();
                var pivot2 = rectTransform2.pivot;
                var sizeDelta2 = rectTransform2.sizeDelta;
                var anchoredPosition3D2 = rectTransform2.anchoredPosition3D;
                rectTransform2.SetParent(step03.transform);
                rectTransform2.localScale = Vector3.one;
                rectTransform2.sizeDelta = sizeDelta2;
                rectTransform2.pivot = pivot2;
                rectTransform2.anchoredPosition3D = anchoredPosition3D2;

                break;
            case 4:
                step04.SetActive(true);
                var rectTransform3 = GameObject.Find("btnStart").GetComponent<RectTransform>();
                var pivot3 = rectTransform3.pivot;
                var sizeDelta3 = rectTransform3.sizeDelta;
                var anchoredPosition3D3 = rectTransform3.anchoredPosition3D;
                rectTransform3.SetParent(step04.transform);
                rectTransform3.localScale = Vector3.one;
                rectTransform3.sizeDelta = sizeDelta3;
                rectTransform3.pivot = pivot3;
                rectTransform3.anchoredPosition3D = anchoredPosition3D3;

                break;
        }
    }

    public void OnclickStep01()
    {
        step01.SetActive(false);
        step02.SetActive(true);
        // Unlike case 2 of RefreshPage, no layout values are saved or restored here.
        GameObject.Find("gun1").transform.SetParent(step02.transform);
    }

    public void OnclickStep03()
    {
        // Returns upgrade to the SelectGun(Clone) object before step 4, then moves btnStart onto
        // the step 4 panel.
        GameObject.Find("upgrade").transform.SetParent(GameObject.Find("SelectGun(Clone)").transform);
        GameObject.Find("btnStart").transform.SetParent(step04.transform);
        step03.SetActive(false);
        step04.SetActive(true);
    }

    /// <summary>
    /// Left empty, so the device back key does nothing on this page, and only OnBackPressed or
    /// OnClickGet close it.
    /// </summary>
    public override void OnKeyBackPressed()
    {
    }
}
