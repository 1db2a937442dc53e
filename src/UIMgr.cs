/*
 * Creates, tracks and closes UI pages under the scene's Canvas. ShowUI and ShowUIGetReward
 * instantiate the prefab found at the page's enum index and register it in allUI for lookup and
 * allPage for open order; HideUI, CheckUIInDic and RemoveUIInDic keep both collections in step.
 * Update polls Escape and hands it to the newest open page that accepts the back key, subject to a
 * debounce and the flag set by SetUIEnable. UIShowTip pages are never registered, so several can
 * be open and HideUI ignores them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Zombie3D;

public class UIMgr : Singleton<UIMgr>
{
    public List<GameObject> uiPrefab = new List<GameObject>();

    /// <summary>
    /// At most one page per UIPage; a second instance of a page already present is shown but not
    /// registered.
    /// </summary>
    protected Dictionary<UIPage, BaseUI> allUI = new Dictionary<UIPage, BaseUI>();

    protected Stack<UIPage> pageStack = new Stack<UIPage>();

    /// <summary>
    /// Open order, oldest first; back-key handling searches it from the end.
    /// </summary>
    protected List<BaseUI> allPage = new List<BaseUI>();

    protected float lastPressBackTime;

    protected bool isUIEnable = true;

    protected EventSystem evnt;

    protected static UIMgr instances = null;

    public BaseUI ShowUI(UIPage to, params int[] param) {
        // uiPrefab must be ordered so that each UIPage's integer value is the index of its prefab.
        GameObject pre = UnityEngine.Object.Instantiate<GameObject>(uiPrefab[(int)to]);
        pre.transform.parent = GameObject.Find("Canvas").transform;
        pre.transform.localPosition = new Vector3(0f, 0f, pre.transform.position.z);
        pre.transform.localScale = Vector3.one;
        // Zero anchoredPosition and sizeDelta make the rect match the area spanned by its anchors
        // inside the Canvas.
        pre.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        pre.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
        BaseUI ui = pre.GetComponent<BaseUI>();
        // The page receives the caller's parameters before it is registered.
        ui.RefreshPage(param);
        if (ui.page != UIPage.UIShowTip && !allUI.ContainsKey(ui.page)) {
            allUI.Add(ui.page, ui);
            allPage.Add(ui);
        }
        return ui;
    }

    public void ShowUIGetReward(int cashNum = 0, int diaNum = 0, string gunName = "", string gunName2 = "") {
        GameObject pre = UnityEngine.Object.Instantiate<GameObject>(uiPrefab[(int)UIPage.UIGetReward]);
        pre.transform.parent = GameObject.Find("Canvas").transform;
        pre.transform.localPosition = new Vector3(0f, 0f, pre.transform.position.z);
        pre.transform.localScale = Vector3.one;
        pre.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        pre.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
        UIGetReward ui = pre.GetComponent<UIGetReward>();
        ui.Init(cashNum, diaNum, gunName, gunName2);

        if (ui.page != UIPage.UIShowTip && !allUI.ContainsKey(ui.page)) {
            allUI.Add(ui.page, ui);
            allPage.Add(ui);
        }
    }

    public void HideUI(UIPage page, bool destroy = true) {
        if (page == UIPage.UIShowTip)
            return;
        // A page missing from allUI makes this indexer throw KeyNotFoundException.
        GameObject go = allUI[page].gameObject;
        allPage.Remove(allUI[page]);
        allUI.Remove(page);
        UnityEngine.Object.DestroyImmediate(go);
    }

    public BaseUI GetUI(UIPage _page) {
        if (allUI.ContainsKey(_page)) {
            return allUI[_page];
        }
        return null;
    }

    public void CheckUIInDic(BaseUI ui) {
        if (ui.page == UIPage.UIShowTip) {
            return;
        }
        if (!allUI.ContainsKey(ui.page)) {
            allUI.Add(ui.page, ui);
            allPage.Add(ui);
        }
    }

    public void RemoveUIInDic(BaseUI ui) {
        if (ui.page == UIPage.UIShowTip) {
            return;
        }
        if (allUI.ContainsKey(ui.page)) {
            allUI.Remove(ui.page);
            allPage.Remove(ui);
        }
    }

    public void DoChangeScene() {
        allUI.Clear();
    }

    public UIPage GetCurPage() {
        return pageStack.Peek();
    }

    public void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            OnKeyBackPressed();
        }
    }

    /// <summary>
    /// Disabling also blocks the Escape handling below, which is polled directly rather than
    /// through the EventSystem; the EventSystem is found by name once and cached.
    /// </summary>
    public void SetUIEnable(bool _enable) {
        if (evnt == null) {
            evnt = GameObject.Find("EventSystem").GetComponent<EventSystem>();
        }
        evnt.enabled = _enable;
        isUIEnable = _enable;
    }

    private void OnKeyBackPressed() {
        if (allPage.Count == 0 || !isUIEnable) {
            return;
        }
        // Debounce: a press at 10.0 s is handled, one at 10.3 s is ignored, one at 10.6 s is
        // handled; the time is stored only after every guard has passed.
        if (Time.time - lastPressBackTime < 0.5f) {
            return;
        }
        // No back handling while no FadeAnimationScript exists or its alpha animation is running.
        if (FadeAnimationScript.GetInstance() == null || FadeAnimationScript.GetInstance().enableAlphaAnimation) {
            return;
        }
        lastPressBackTime = Time.time;

        // i runs from 1 to Count, so allPage[Count - i] goes from newest to oldest; only the first
        // page that accepts the back key is called.
        for (int i = 1; allPage.Count >= i; i++) {
            if (allPage[allPage.Count - i].acceptBackKey) {
                allPage[allPage.Count - i].OnKeyBackPressed();
                break;
            }
        }
    }
}
