/*
 * Moves a UI element with the pointer and keeps the grabbed point under the cursor. OnPointerDown
 * stores the offset from that point to the element's position. Each OnDrag adds the offset to
 * where the pointer meets the element's plane.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Drag : MonoBehaviour, IPointerDownHandler, IDragHandler, IEndDragHandler {
    /// <summary>
    /// 按下时组件位置与指针世界坐标之间的偏移
    /// 拖拽时加到指针位置上得到组件的新位置
    /// </summary>
    Vector3 offset;
    RectTransform trans;

    // Use this for initialization
    void Start () {
        trans = GetComponent<RectTransform>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        RectTransformUtility.ScreenPointToWorldPointInRectangle(
            trans, eventData.position, eventData.enterEventCamera, out Vector3 worldPos);
        offset = trans.position - worldPos;
    }

    public void OnDrag(PointerEventData eventData)
    {
        RectTransformUtility.ScreenPointToWorldPointInRectangle(
            trans, eventData.position, eventData.pressEventCamera, out Vector3 worldPos);
        trans.position = worldPos + offset;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
    }
}
