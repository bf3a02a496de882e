// Stand-in for Unity's UI (UnityEngine.UI), events (UnityEngine.Events), EventSystems and TextMeshPro
// (TMPro): the components the scripts use, holding their values; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        internal List<Delegate> m_Calls = new List<Delegate>();

        /// <summary>A copy whose listeners on objects of a cloned hierarchy point at their clones.</summary>
        internal UnityEventBase Clone(Func<object, object> map)
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy.m_Calls = m_Calls.ConvertAll(d =>
                d.Target is Object o && map(o) is object m && !ReferenceEquals(m, o) ? Delegate.CreateDelegate(d.GetType(), m, d.Method) : d);
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => m_Calls.Add(call);
        public void Invoke() { foreach (UnityAction a in m_Calls.ToArray()) a(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => m_Calls.Add(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in m_Calls.ToArray()) a(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        /// <summary>The stand-in has no pointer raycasts, so the pointer is never over UI.</summary>
        public bool IsPointerOverGameObject() => false;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : UnityEvent { }
    }

    public class Slider : Selectable
    {
        float m_Value;
        public float minValue, maxValue = 1f;
        public SliderEvent onValueChanged = new SliderEvent();

        /// <summary>
        /// Clamps but does not fire onValueChanged, whereas setting Unity's Slider.value invokes
        /// that event when the value changes.
        /// </summary>
        public float value { get { return m_Value; } set { m_Value = Mathf.Clamp(value, minValue, maxValue); } }

        public class SliderEvent : UnityEvent<float> { }
    }

    public class Scrollbar : Selectable
    {
        public float value;
    }

    public class Dropdown : Selectable
    {
        int m_Value;
        public Text captionText;
        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();

        /// <summary>Setting the value shows that option's text in the caption.</summary>
        public int value
        {
            get { return m_Value; }
            // Does not fire onValueChanged, though Unity's Dropdown.value setter invokes it on a
            // change.
            set
            {
                m_Value = options.Count == 0 ? 0 : Math.Clamp(value, 0, options.Count - 1);
                if (captionText && options.Count > 0) captionText.text = options[m_Value].text;
            }
        }

        public void ClearOptions()
        {
            options.Clear();
            value = 0;
        }

        public void AddOptions(List<OptionData> newOptions) => options.AddRange(newOptions);

        public class DropdownEvent : UnityEvent<int> { }

        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }

        public class OptionDataList
        {
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text = "";
        public float fontSize = 36f;
    }
}
