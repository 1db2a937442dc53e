/*
 * Fades a CanvasGroup's alpha between clear and black over a given time in a coroutine, then runs
 * an optional callback. GetInstance finds the scene's component once and caches it in a static
 * field. enableAlphaAnimation is set when a fade starts and cleared when one ends.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 场景中的黑屏渐变：黑色遮罩的 CanvasGroup 透明度渐变，结束后执行回调
/// </summary>
public class FadeAnimationScript : MonoBehaviour
{
    public CanvasGroup blackMask;

    public bool enableAlphaAnimation = false;

    protected static FadeAnimationScript instance;

    public static FadeAnimationScript GetInstance()
    {
        if (instance == null)
        {
            instance = FindObjectOfType<FadeAnimationScript>();
        }
        return instance;
    }

    void Awake()
    {
        if (blackMask == null)
        {
            // With no mask assigned, a group is added on this object itself and starts fully
            // clear.
            blackMask = gameObject.AddComponent<CanvasGroup>();
            blackMask.alpha = 0f;
        }
    }

    public void FadeInBlack(NoneParamDelegate cb)
    {
        FadeInBlack(0.5f, cb);
    }

    public void FadeInBlack(float time, NoneParamDelegate cb)
    {
        StartCoroutine(DoFade(0f, 1f, time, cb));
    }

    public void FadeOutBlack(float time, NoneParamDelegate cb)
    {
        StartCoroutine(DoFade(1f, 0f, time, cb));
    }

    IEnumerator DoFade(float from, float to, float time, NoneParamDelegate cb)
    {
        enableAlphaAnimation = true;
        float passed = 0f;
        while (passed < time)
        {
            // Example: fading in over 0.5 s gives alpha 0.5 at 0.25 s; after the loop the exact
            // target is set.
            blackMask.alpha = Mathf.Lerp(from, to, passed / time);
            yield return null;
            passed += Time.deltaTime;
        }
        blackMask.alpha = to;
        enableAlphaAnimation = false;
        if (cb != null)
        {
            cb();
        }
    }
}
