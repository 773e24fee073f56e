// Stands in for Unity's UI (Text, Image, Button, InputField, Toggle, Scrollbar), its events
// (UnityEvent) and the pointer interface of its event system.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            calls.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = string.Empty;

        public int fontSize { get; set; } = 14;

        /// <summary>
        /// In this stub a new Text starts black; in Unity a Graphic added in code starts white.
        /// </summary>
        public Color color { get; set; } = new Color(0, 0, 0, 1);
    }

    public class Image : MonoBehaviour
    {
        public Color color { get; set; } = new Color(1, 1, 1, 1);

        public Sprite sprite { get; set; }
    }

    public class Scrollbar : MonoBehaviour
    {
        /// <summary>
        /// In this stub a size outside 0 to 1 is kept as set, unlike Unity, whose Scrollbar clamps
        /// size to that range.
        /// </summary>
        public float size { get; set; }
    }

    public class Button : MonoBehaviour
    {
        public bool interactable { get; set; } = true;

        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class InputField : MonoBehaviour
    {
        public string text { get; set; } = string.Empty;

        public UnityEvent<string> onEndEdit { get; } = new UnityEvent<string>();
    }

    public class Toggle : MonoBehaviour
    {
        private bool _isOn = true;

        public UnityEvent<bool> onValueChanged { get; } = new UnityEvent<bool>();

        /// <summary>Setting a new value tells the listeners, as a click does.</summary>
        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn != value)
                {
                    _isOn = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}
