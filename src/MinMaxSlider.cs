/*
 * A Selectable holding a lower and an upper value between minimumValue and maximumValue, each with
 * a handle and a fill stretched between them. Presses and drags turn the cursor's x into a 0 to 1
 * fraction. The handle nearer the first press stays active until release, and every change moves
 * its handle and fill and invokes onValueChanged.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// This might be what bugs people report about being too tough to change the min and max end points, since the handles are rather small
/// </summary>

[ExecuteInEditMode]
public class MinMaxSlider : Selectable, IDragHandler
{
    [System.Serializable]
    public class MinMaxSliderEvent : UnityEvent<float, float> { };

    public float minimumValue;

    /// <summary>
    /// Whether to use whole numbers as the only sliding units.
    /// </summary>
    public bool wholeNumber = false;

    [SerializeField]
    RectTransform fill = null;

    [SerializeField]
    RectTransform minHandle = null;

    [SerializeField]
    RectTransform maxHandle = null;

    [SerializeField]
    private float _min;

    [SerializeField]
    private float _max = 1f;

    public float maximumValue = 1f;

    bool minHandleActive;
    bool maxHandleActive;

    public MinMaxSliderEvent onValueChanged = new MinMaxSliderEvent();

    public float min
    {
        get
        {
            return _min;
        }
        set
        {
            SetMinValue(value);
            onValueChanged.Invoke(min, max);
        }
    }

    public float max
    {
        get
        {
            return _max;
        }
        set
        {
            SetMaxValue(value);
            onValueChanged.Invoke(min, max);
        }
    }

    public float normalizedMax
    {
        get
        {
            // Fraction of the range: over 0 to 10, max = 7.5 gives 0.75.
            return (max - minimumValue) / (maximumValue - minimumValue);
        }
        set
        {
            // value is a 0 to 1 fraction; ClampValue turns it back into the value range.
            max = ClampValue(value);
        }
    }

    public float normalizedMin
    {
        get
        {
            return (min - minimumValue) / (maximumValue - minimumValue);
        }
        set
        {
            min = ClampValue(value);
        }
    }

    /// <summary>
    /// min is clamped against the current max before the new max is set.
    /// </summary>
    public void SetValue(float min, float max)
    {
        SetMinValue(min);
        SetMaxValue(max);
        onValueChanged.Invoke(this.min, this.max);
    }

    void SetMinValue(float value)
    {
        // min cannot pass max, and an unchanged value returns early, leaving the handle and fill
        // alone. The handle sits at track width times the fraction: 200 × 0.25 = 50.
        value = Mathf.Clamp(value, minimumValue, max);

        if (_min == value)
            return;

        _min = value;

        minHandle.anchoredPosition = new Vector2(targetGraphic.rectTransform.rect.width * normalizedMin, 0f);

        fill.anchorMin = new Vector2(normalizedMin, 0f);
        fill.anchoredPosition = Vector2.zero;
        fill.sizeDelta = Vector2.zero;
    }

    void SetMaxValue(float value)
    {
        // max cannot fall below min. Zero sizeDelta and position make the fill span exactly
        // between its anchors.
        value = Mathf.Clamp(value, min, maximumValue);

        if (_max == value)
            return;

        _max = value;

        maxHandle.anchoredPosition = new Vector2(targetGraphic.rectTransform.rect.width * normalizedMax, 0f);

        fill.anchorMax = new Vector2(normalizedMax, 1f);
        fill.anchoredPosition = Vector2.zero;
        fill.sizeDelta = Vector2.zero;
    }

    float ClampValue(float input)
    {
        // Input 0.33 over 0 to 10 gives 3.3, rounded to 3 when wholeNumber is set.
        float newValue = Mathf.Lerp(minimumValue, maximumValue, input);

        if (wholeNumber)
            newValue = Mathf.Round(newValue);

        return newValue;
    }

    void SetValue(float value)
    {
        // With handles at 0.2 and 0.8, a press at 0.4 takes the min handle (0.2 < 0.4), and one at
        // 0.6 takes the max.
        if (!minHandleActive && !maxHandleActive)
        {
            if (value - normalizedMin < normalizedMax - value)
                minHandleActive = true;
            else maxHandleActive = true;
        }

        if (minHandleActive)
            normalizedMin = value;
        else normalizedMax = value;
    }

    bool MayDrag(PointerEventData eventData)
    {
        return IsActive() && IsInteractable() && eventData.button == PointerEventData.InputButton.Left;
    }

    void UpdateDrag(PointerEventData eventData)
    {
        Vector2 localCursor;
        if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(targetGraphic.rectTransform, eventData.position, eventData.pressEventCamera, out localCursor))
            return;

        // Moves the origin to the rect's left edge: a centred 200-wide rect with x = 50 gives 150
        // / 200 = 0.75.
        localCursor -= targetGraphic.rectTransform.rect.position;
        float val = Mathf.Clamp01(localCursor.x / (targetGraphic.rectTransform.rect.width));

        SetValue(val);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!MayDrag(eventData))
            return;

        UpdateDrag(eventData);
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        if (!MayDrag(eventData))
            return;

        base.OnPointerDown(eventData);
        UpdateDrag(eventData);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        // Clearing both flags lets the next press pick a handle again.
        minHandleActive = maxHandleActive = false;
    }
}
