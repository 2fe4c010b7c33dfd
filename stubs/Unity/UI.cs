// Stand-in for the game engine's UI (UnityEngine.UI, .Events, .EventSystems): the controls keep their
// values and raise their events; pointer events come from the host.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
    }

    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            listeners.ForEach(l => l());
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            listeners.ForEach(l => l(arg0));
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public GameObject pointerPress;
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
    }

    public class Image : Behaviour
    {
        public enum Type
        {
            Simple,
            Filled,
        }

        public Type type;
        private float fill = 1f;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Math.Clamp(value, 0f, 1f); }
        }
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
    }

    public class Button : Behaviour, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();

        /// <summary>
        /// Raises onClick on every click. Unity's Button ignores clicks that are not from the left
        /// button, and clicks made while the button is inactive or not interactable.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            onClick.Invoke();
        }
    }

    public class InputField : Behaviour
    {
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();
        private string value = string.Empty;

        public string text
        {
            get { return value; }
            set
            {
                string changed = value ?? string.Empty;
                if (changed != this.value)
                {
                    this.value = changed;
                    onValueChanged.Invoke(changed);
                }
            }
        }

        /// <summary>
        /// This stub does nothing here. In Unity, this call gives the field keyboard focus.
        /// </summary>
        public void ActivateInputField()
        {
        }
    }

    public class Slider : Behaviour
    {
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        private float current;

        public float value
        {
            get { return current; }
            set
            {
                // Clamps to a fixed 0..1 range. The stub has none of Unity's minValue, maxValue or
                // wholeNumbers settings.
                float changed = Math.Clamp(value, 0f, 1f);
                if (changed != current)
                {
                    current = changed;
                    onValueChanged.Invoke(changed);
                }
            }
        }
    }
}
