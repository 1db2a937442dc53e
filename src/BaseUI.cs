/*
 * Base class for pages run by UIMgr. Enabling a page registers it with the manager and plays its
 * entry clip. Destroying it unregisters it and then runs the close callback. Base pages also start
 * background music. Two editor menu commands add or remove button click sounds on child buttons,
 * using the clip on the ResourceConfigScript prefab.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class BaseUI : MonoBehaviour
{
    public UIPage page;
    public bool isBasePage = false;
    protected NoneParamDelegate OnCloseCallBack;

    [CNNameAttribute("出场音效")]
    public AudioClip clip;

    [CNNameAttribute("接受返回键")]
    public bool acceptBackKey = true;

    public abstract void RefreshPage(params int[] param);
    public abstract void OnKeyBackPressed();

    public BaseUI() { }

    public BaseUI(int index,UIPage page)
    {
        
    }

    public void OnEnable()
    {
        Singleton<UIMgr>.Instance.CheckUIInDic(this);
        Singleton<SoundManager>.Instance.PlayEffect(clip);
        if (isBasePage)
        {
            Singleton<SoundManager>.Instance.PlayMusic();
        }
    }

    public void OnDestroy()
    {
        // When the manager instance is null the removal is skipped, and the close callback below
        // still runs.
        if (Singleton<UIMgr>.Instance != null)
        {
            Singleton<UIMgr>.Instance.RemoveUIInDic(this);
        }
        if (OnCloseCallBack != null)
        {
            OnCloseCallBack();
        }
        
    }

    /// <summary>
    /// Looked up on every access as a sibling named UICamera under this page's parent, so the page
    /// must sit next to that camera.
    /// </summary>
    public Camera UICamera{
        get{
            return transform.parent.Find("UICamera").GetComponent<Camera>();
        }
    }

    [ContextMenu("绑定按钮音效")]
    void BindBtnEffect()
    {
        UnityEngine.UI.Button[] btns = this.gameObject.GetComponentsInChildren<UnityEngine.UI.Button>();
        ResourceConfigScript config = ((GameObject)Resources.Load("ResourceConfigScript")).GetComponent<ResourceConfigScript>();
        foreach (UnityEngine.UI.Button item in btns)
        {
            if (item.gameObject.GetComponent<PlaySound>() == null)
            {
                PlaySound sound = item.gameObject.AddComponent<PlaySound>();
                sound.clip = config.btnAudio;
            }
        }
    }

    [ContextMenu("清除按钮音效")]
    void ClearBtnEffect()
    {
        UnityEngine.UI.Button[] btns = this.gameObject.GetComponentsInChildren<UnityEngine.UI.Button>();
        foreach (UnityEngine.UI.Button item in btns)
        {
            if (item.gameObject.GetComponent<PlaySound>() != null)
            {
                PlaySound[] sounds = item.gameObject.GetComponents<PlaySound>();
                foreach (PlaySound sound in sounds)
                {
                    ResourceConfigScript config = ((GameObject)Resources.Load("ResourceConfigScript")).GetComponent<ResourceConfigScript>();
                    if (sound.clip.name == config.btnAudio.name)
                    {
                        DestroyImmediate(sound);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 设置当UI被销毁时执行的回调
    /// </summary>
    public BaseUI SetOnCloseCallBack(NoneParamDelegate cb)
    {
        OnCloseCallBack = cb;
        return this;
    }
}
