/*
 * Runs one game-mode button on the level screen. Init must come first, since it stores the UILevel
 * that DoSelect and RefreshNew call, then shows the unlock popup and NEW tag once if the mode was
 * flagged, and sets the label. DoSelect writes the chosen mode to DynamicData and asks the screen
 * to show its page. It also switches the ring, arrows, sprite and scale between the selected and
 * unselected looks.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Zombie3D;

public class ModeSelect : MonoBehaviour {
    [CNName("模式")]
    public GameMode mode;
    [CNName("NEW")]
    public GameObject imageNew;
    [CNName("光圈")]
    public GameObject quan;
    [CNName("红点")]
    public GameObject redPoint;
    [CNName("名称")]
    public Text ModeName;

    [CNName("按钮图片")]
    public Image btnImage;
    [CNName("选中图片")]
    public Sprite select;
    [CNName("选中箭头")]
    public GameObject[] jiantou;
    [CNName("未选中图片")]
    public Sprite unSelect;

    [CNName("模式展示名称")]
    public string modeDisplayName;


    protected UILevel ui;
    public bool IsSelect { get; set; }
    public void Init(UILevel _ui)
    {
        ui = _ui;
        RefreshNew();
        RefreshRedPoint();

        ModeName.text = modeDisplayName;
    }

    /// <summary>
    /// 选中为true，不选中为false
    /// </summary>
    /// <param name="isSelect"></param>
    public void DoSelect(bool isSelect)
    {
        IsSelect = isSelect;
        if(IsSelect)
        {
            Singleton<DynamicData>.Instance.gameMode = mode;
            ui.SetPageShow(mode);
        }
        quan.SetActive(isSelect);
        foreach (GameObject go in jiantou)
            go.SetActive(isSelect);
        btnImage.sprite = isSelect ? select : unSelect;
        // Selected buttons grow to 1.5 over 0.3 s; deselected ones return to 1.2 over 0.2 s.
        if(isSelect) btnImage.transform.DOScale(1.5f, 0.3f).SetEase(Ease.OutCubic);
        else btnImage.transform.DOScale(1.2f, 0.2f).SetEase(Ease.Linear);

    }

    private void RefreshRedPoint()
    {

    }

    private void RefreshNew()
    {
        // The PlayerPrefs key is the mode's enum name, and 1 means newly unlocked; it is reset to
        // 0 and saved at once, so the popup and tag appear only once.
        bool isNew = PlayerPrefs.GetInt(mode.ToString(), 0) == 1;
        if(isNew)
        {
            // 增加解锁弹窗
            ui.ShowModelUnlock((int)mode);
            imageNew.SetActive(true);
            PlayerPrefs.SetInt(mode.ToString(), 0);
            PlayerPrefs.Save();
        }
    }
}
