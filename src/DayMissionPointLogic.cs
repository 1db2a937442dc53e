/*
 * Mirrors the daily task manager's ready-box state onto a red-point object, receiving later
 * updates through a callback it registers on wake.
 */
using UnityEngine;

public class DayMissionPointLogic : MonoBehaviour
{
    public GameObject redPoint;

    void Awake() {

        DailyTaskMgr.Instance.RefreshDayMissionBtn = RefreshRedPoint;

        RefreshRedPoint(DailyTaskMgr.Instance.GetHasReadyBox());
    }



	void RefreshRedPoint(bool show)
    {
        redPoint.SetActive(show);
    }

    public void OnDestroy()
    {
        if (DailyTaskMgr.Instance)
        {
            // Clears the callback so the manager no longer calls into this destroyed object.
            DailyTaskMgr.Instance.RefreshDayMissionBtn = null;
        }
    }
}
