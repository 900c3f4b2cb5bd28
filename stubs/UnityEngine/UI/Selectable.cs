// Stand-in of Unity's UI controls (UnityEngine.UI) for the headless build: Selectable, Button, Toggle, ToggleGroup, Slider, InputField.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// A control the start program presses through the pointer interfaces: OnPointerDown, OnPointerUp,
    /// then OnPointerClick on Button and Toggle. Nothing changes look on a press here.
    /// </summary>
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
    {
        public bool interactable = true;
        public Graphic targetGraphic;

        public Image image
        {
            get { return targetGraphic as Image; }
            set { targetGraphic = value; }
        }

        /// <summary>As the editor does when the control is added: the graphic on the same object is the target.</summary>
        protected override void Awake()
        {
            base.Awake();
            if (targetGraphic == null)
                targetGraphic = GetComponent<Graphic>();
        }

        public virtual bool IsInteractable() { return interactable; }

        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }

        /// <summary>A left click on an active, interactable control.</summary>
        protected bool Clickable(PointerEventData eventData)
        {
            return eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable();
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (Clickable(eventData))
                onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleGroup group;
        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField] bool m_IsOn;

        /// <summary>
        /// A change raises onValueChanged at once. In a group without allowSwitchOff the last toggle on
        /// stays on; turning one on turns the others of its group off.
        /// </summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                    return;
                if (!value && group != null && !group.allowSwitchOff && !group.AnyOtherOn(this))
                    return;
                m_IsOn = value;
                if (value && group != null)
                    group.TurnOffOthers(this);
                onValueChanged.Invoke(value);
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (group != null)
                group.Register(this);
        }

        protected override void OnDisable()
        {
            if (group != null)
                group.Unregister(this);
            base.OnDisable();
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (Clickable(eventData))
                isOn = !isOn;
        }
    }

    /// <summary>Holds the enabled toggles that name it as their group.</summary>
    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;
        [NonSerialized] readonly List<Toggle> m_Toggles = new List<Toggle>();

        internal void Register(Toggle toggle)
        {
            if (!m_Toggles.Contains(toggle))
                m_Toggles.Add(toggle);
        }

        internal void Unregister(Toggle toggle) { m_Toggles.Remove(toggle); }

        internal bool AnyOtherOn(Toggle toggle) { return m_Toggles.Exists(t => t != toggle && t.isOn); }

        internal void TurnOffOthers(Toggle toggle)
        {
            foreach (var t in m_Toggles.ToArray())
                if (t != toggle)
                    t.isOn = false;
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        public float minValue;
        public float maxValue = 1f;
        public bool wholeNumbers;
        public SliderEvent onValueChanged = new SliderEvent();
        [SerializeField] float m_Value;

        /// <summary>Clamped to minValue..maxValue (rounded with wholeNumbers); a change raises onValueChanged at once.</summary>
        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (wholeNumbers)
                    v = Mathf.Round(v);
                if (m_Value == v)
                    return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }

        public float normalizedValue
        {
            get { return minValue == maxValue ? 0f : (m_Value - minValue) / (maxValue - minValue); }
            set { this.value = Mathf.Lerp(minValue, maxValue, value); }
        }
    }

    public class InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();
        [SerializeField] string m_Text = "";

        /// <summary>A change raises onValueChanged at once, inside this setter.</summary>
        public string text
        {
            get { return m_Text; }
            set
            {
                if (value == null)
                    value = "";
                if (m_Text == value)
                    return;
                m_Text = value;
                onValueChanged.Invoke(value);
            }
        }

        /// <summary>
        /// Start program hook: a user types value into the active, interactable field and leaves it
        /// (onValueChanged if the text changed, then onEndEdit). Returns false if the field takes no input.
        /// </summary>
        public bool EnterText(string value)
        {
            if (!IsActive() || !IsInteractable())
                return false;
            text = value;
            onEndEdit.Invoke(m_Text);
            return true;
        }
    }
}
