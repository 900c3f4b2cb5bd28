/*
 * Reports presses and drags on its rect through OnPickViewChanged, as points local to that rect
 * and measured from its pivot; ColorPicker subscribes in Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PickListener : MonoBehaviour, IPointerDownHandler, IDragHandler, IEndDragHandler
{
    public delegate void OnValueChanged(Vector2 pos);
    public event OnValueChanged OnPickViewChanged;

    RectTransform trans;
    private bool pressed;

    // Use this for initialization
    void Start()
    {
        trans = GetComponent<RectTransform>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        RectTransformUtility.ScreenPointToLocalPointInRectangle(trans,
            eventData.position,
            eventData.enterEventCamera,
            out Vector2 pos);
        // The event is invoked directly, so a subscriber must exist before the first press.
        OnPickViewChanged(pos);
    }

    public void OnDrag(PointerEventData eventData)
    {
        RectTransformUtility.ScreenPointToLocalPointInRectangle(trans,
            eventData.position,
            eventData.pressEventCamera,
            out Vector2 pos);
        OnPickViewChanged(pos);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
    }
}
