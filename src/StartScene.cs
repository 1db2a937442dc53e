/*
 * Shows a loading screen while the Main scene loads in the background. Start initialises the SDK,
 * sends logs and, only in the Start scene, begins the load. Update then moves the percentage text
 * towards the load progress and lets the scene switch once it shows 100%.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartScene : MonoBehaviour
{
    public Text loadingText;
    private float targetValue;
    private AsyncOperation operation;
    private float curValue;
    float loadingSpeed = 3;
    // Use this for initialization
    void Start()
    {
                GMGSDK.OnGotPackageListDataEvent += Singleton<DynamicData>.Instance.SetServerData;
                GMGSDK.Init(new SDKCallbackImpl());
        Zombie3D.GameApp.SendPageLog(true, UIPage.UINone.ToString(), "UILoading", string.Empty);
        Zombie3D.GameApp.SendGPLog("StartGame", "Step0", "IntroLoading");
        loadingText.text = "0";
        if (SceneManager.GetActiveScene().name == "Start")
        {
            StartCoroutine(AsyncLoading());
        }
    }

    IEnumerator AsyncLoading()
    {
        // 异步读取场景。
        // Application.LoadLevelAsync/SceneManager.LoadSceneAsync也是异步加载场景，
        // 但是在加载完成后会立刻进行场景跳转

        operation = SceneManager.LoadSceneAsync("Main");
        // Holding activation keeps this screen up until Update releases it at 100%.
        operation.allowSceneActivation = false;
        yield return operation;
    }

    void Update()
    {

        targetValue = operation.progress;

        if (operation.progress >= 0.9f)
        {
            //operation.progress的值最大为0.9  
            targetValue = 1.0f;
        }

        if (targetValue != curValue)
        {
            // Eases towards the target rather than jumping, e.g. from 0 towards 1 with deltaTime
            // 0.016 gives 0.048 in one frame.
            curValue = Mathf.Lerp(curValue, targetValue, Time.deltaTime * loadingSpeed);

            // Lerp only closes part of the gap each frame, so it would never land exactly on the
            // target; snapping within 0.01 ends it.
            if (Mathf.Abs(curValue - targetValue) < 0.01f)
            {
                curValue = targetValue;
            }
        }


        loadingText.text = ((int)(curValue * 100)).ToString() + "%";


        // This is true only after the snap to exactly 1.0, because any smaller value truncates to
        // 99 or less.
        if ((int)(curValue * 100) == 100)
        {
            operation.allowSceneActivation = true;
        }
    }
}
