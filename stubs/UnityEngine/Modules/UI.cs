// Stand-in for UnityEngine.UI (Unity engine): widgets keep their values and raise their events; nothing is laid out or drawn.
// State lives in serialized fields so that Instantiate copies it.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] private Color graphicColor = Color.white;
        [SerializeField] private bool isRaycastTarget = true;

        public virtual Color color { get { return graphicColor; } set { graphicColor = value; } }
        public RectTransform rectTransform => transform as RectTransform;
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }

        [SerializeField] private Sprite imageSprite;
        [SerializeField] private float imageFillAmount = 1f;
        public Type type;

        public Sprite sprite { get { return imageSprite; } set { imageSprite = value; } }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] private string textValue = "";
        [SerializeField] private int size = 14;

        public virtual string text { get { return textValue; } set { textValue = value ?? ""; } }
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField] private bool isInteractable = true;
        [SerializeField] private Graphic target;

        public bool interactable { get { return isInteractable; } set { isInteractable = value; } }

        public virtual bool IsInteractable() => isInteractable;
    }

    // The host's click calls OnPointerClick; it invokes onClick when active and interactable.
    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] private ButtonClickedEvent clicked = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return clicked; } set { clicked = value; } }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable())
            {
                clicked.Invoke();
            }
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] private bool on;
        [SerializeField] private ToggleGroup toggleGroup;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn { get { return on; } set { Set(value, true); } }

        public ToggleGroup group
        {
            get { return toggleGroup; }
            set
            {
                toggleGroup?.UnregisterToggle(this);
                toggleGroup = value;
                if (toggleGroup != null && IsActive())
                {
                    toggleGroup.RegisterToggle(this);
                    if (on)
                    {
                        toggleGroup.NotifyToggleOn(this);
                    }
                }
            }
        }

        public void SetIsOnWithoutNotify(bool value) { Set(value, false); }

        // In a group that cannot be switched off, the last toggle on stays on; switching one on turns the others off.
        private void Set(bool value, bool notify)
        {
            if (on == value)
            {
                return;
            }
            on = value;
            if (toggleGroup != null && IsActive())
            {
                if (on || (!toggleGroup.AnyTogglesOn() && !toggleGroup.allowSwitchOff))
                {
                    on = true;
                    toggleGroup.NotifyToggleOn(this, notify);
                }
            }
            if (notify && on == value)
            {
                onValueChanged.Invoke(on);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable())
            {
                isOn = !isOn;
            }
        }

        private void OnEnable()
        {
            toggleGroup?.RegisterToggle(this);
        }

        private void OnDisable()
        {
            toggleGroup?.UnregisterToggle(this);
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;
        private readonly List<Toggle> toggles = new List<Toggle>();

        public void RegisterToggle(Toggle toggle)
        {
            if (!toggles.Contains(toggle))
            {
                toggles.Add(toggle);
            }
        }

        public void UnregisterToggle(Toggle toggle) { toggles.Remove(toggle); }

        public void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
        {
            foreach (var other in toggles.ToArray())
            {
                if (other == toggle)
                {
                    continue;
                }
                if (sendCallback)
                {
                    other.isOn = false;
                }
                else
                {
                    other.SetIsOnWithoutNotify(false);
                }
            }
        }

        public bool AnyTogglesOn() => toggles.Exists(t => t.isOn);

        public IEnumerable<Toggle> ActiveToggles() => toggles.FindAll(t => t.isOn);
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        [SerializeField] private float min;
        [SerializeField] private float max = 1f;
        [SerializeField] private bool whole;
        [SerializeField] private float current;
        public SliderEvent onValueChanged = new SliderEvent();

        public float minValue { get { return min; } set { min = value; Set(current, true); } }
        public float maxValue { get { return max; } set { max = value; Set(current, true); } }
        public bool wholeNumbers { get { return whole; } set { whole = value; Set(current, true); } }
        public float value { get { return current; } set { Set(value, true); } }


        private void Set(float input, bool notify)
        {
            float v = Mathf.Clamp(input, Mathf.Min(min, max), Mathf.Max(min, max));
            if (whole)
            {
                v = Mathf.Round(v);
            }
            if (v == current)
            {
                return;
            }
            current = v;
            if (notify)
            {
                onValueChanged.Invoke(v);
            }
        }
    }

    // The host types by setting text, then ends the edit with onEndEdit.Invoke(text).
    public class InputField : Selectable
    {
        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        [SerializeField] private string textValue = "";
        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();

        public string text
        {
            get { return textValue; }
            set
            {
                value ??= "";
                if (value != textValue)
                {
                    textValue = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public class LayoutElement : UIBehaviour
    {
        public float preferredHeight = -1f;
    }
}

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
    }

}
