/*
 * Stand-in for Unity's UI (UnityEngine.UI), its events (UnityEngine.Events) and CanvasGroup.
 * Nothing is drawn: the components keep what the scripts set (text, sprite, texture, isOn,
 * value, interactable) so the host can read the screen, and Button.Click / Toggle.Click are the
 * host's taps on them.
 */
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>A list of listeners called in the order they were added.</summary>
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }

    /// <summary>A list of listeners taking one argument.</summary>
    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine
{
    /// <summary>Makes every Selectable below it non-interactable when interactable is false.</summary>
    public class CanvasGroup : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.UI
{
    /// <summary>Anything drawn on the canvas.</summary>
    public abstract class Graphic : Behaviour
    {
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    /// <summary>A control the player can press.</summary>
    public class Selectable : Behaviour
    {
        public bool interactable = true;

        /// <summary>interactable, and no CanvasGroup on this object or above says otherwise.</summary>
        public bool IsInteractable()
        {
            if (!interactable)
            {
                return false;
            }
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && group.enabled && !group.interactable)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Whether a tap reaches it: active in the hierarchy, enabled, interactable, and its own
        /// Image (the part that catches the tap), if any, enabled.
        /// </summary>
        public bool CanBeClicked()
        {
            if (!gameObject.activeInHierarchy || !enabled || !IsInteractable())
            {
                return false;
            }
            Image image = GetComponent<Image>();
            return image == null || image.enabled;
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>The host's tap: invokes onClick when the button can be clicked; false when the tap did nothing.</summary>
        public bool Click()
        {
            if (!CanBeClicked())
            {
                return false;
            }
            onClick.Invoke();
            return true;
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();

        bool on = true;

        /// <summary>Setting a new value calls onValueChanged.</summary>
        public bool isOn
        {
            get { return on; }
            set
            {
                if (on != value)
                {
                    on = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        public void SetIsOnWithoutNotify(bool value)
        {
            on = value;
        }

        /// <summary>The host's tap: flips isOn when the toggle can be clicked; false when the tap did nothing.</summary>
        public bool Click()
        {
            if (!CanBeClicked())
            {
                return false;
            }
            isOn = !isOn;
            return true;
        }
    }

    public class Slider : Selectable
    {
        public float maxValue = 1f;

        float current;

        /// <summary>Kept between 0 and maxValue.</summary>
        public float value
        {
            get { return current; }
            set { current = value < 0f ? 0f : value > maxValue ? maxValue : value; }
        }
    }
}
