/*
 * Pages content sideways. A drag moves it by the pointer's x delta, and a release picks the
 * nearest cell and eases there in Update. Pointer down or a new drag clears isSnapping, so an
 * unfinished snap does not fight the user's movement.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 横向翻页：拖动时内容跟着指针移动，松开后吸附到最近的一格
/// </summary>
public class ScrollLogic : MonoBehaviour
{
    /// <summary>
    /// 滚动的内容，每个子物体占一格
    /// </summary>
    public RectTransform content;

    /// <summary>
    /// 一格的宽度
    /// </summary>
    public float cellWidth;

    protected bool isSnapping;

    protected float targetX;

    public void BeginDrag(PointerEventData eventData)
    {
        isSnapping = false;
    }

    public void DoDrag(PointerEventData eventData)
    {
        Vector2 pos = content.anchoredPosition;
        content.anchoredPosition = new Vector2(pos.x + eventData.delta.x, pos.y);
    }

    public void EndDrag(PointerEventData eventData)
    {
        DoSnap();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isSnapping = false;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        DoSnap();
    }

    protected void DoSnap()
    {
        // Scrolling left makes x negative. Example with cellWidth 200 and x at -330: 1.65 rounds
        // to cell 2, giving a target x of -400, clamped to the last child.
        int cell = (int)System.Math.Round(-content.anchoredPosition.x / cellWidth);
        cell = Mathf.Clamp(cell, 0, content.childCount - 1);
        targetX = -cell * cellWidth;
        isSnapping = true;
    }

    void Update()
    {
        if (!isSnapping)
        {
            return;
        }
        Vector2 pos = content.anchoredPosition;
        // t is 10 times the frame time, so at 60 fps each frame covers about a sixth of the gap;
        // within 1 unit it lands exactly and stops.
        float x = Mathf.Lerp(pos.x, targetX, 10 * Time.deltaTime);
        if (System.Math.Abs(x - targetX) < 1f)
        {
            x = targetX;
            isSnapping = false;
        }
        content.anchoredPosition = new Vector2(x, pos.y);
    }
}
