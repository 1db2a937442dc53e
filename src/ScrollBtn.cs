/*
 * Forwards pointer and drag events from this UI element to a ScrollLogic, so touches on the
 * element drive that logic.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ScrollBtn : MonoBehaviour, IPointerUpHandler, IDragHandler, IBeginDragHandler, IEndDragHandler, IPointerDownHandler
{
    public ScrollLogic logic;


    /// <summary>
    /// 提起鼠标调用
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerUp(PointerEventData eventData)
    {
        // Pointer-up passes null instead of the event data, so ScrollLogic.OnPointerUp gets no
        // pointer details from here.
        logic.OnPointerUp(null);
    }

    public void OnDrag(PointerEventData eventData)
    {
        logic.DoDrag(eventData);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        logic.BeginDrag(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        logic.EndDrag(eventData);
    }

    /// <summary>
    /// 按下调用
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerDown(PointerEventData eventData)
    {
        logic.OnPointerDown(eventData);
    }
}
