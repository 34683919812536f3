// Stand-in for the Unity engine: uGUI (Canvas, CanvasScaler, Graphic, Text, Image, Selectable,
// Button, Slider, InputField). Nothing is drawn; the state is what the host shows and drives.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
    }
}

namespace UnityEngine.UI
{
    public class CanvasScaler : MonoBehaviour
    {
        [SerializeField] float m_ScaleFactor = 1f;

        public float scaleFactor
        {
            get { return m_ScaleFactor; }
            set { m_ScaleFactor = Math.Max(value, 0.01f); }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Graphic : MonoBehaviour
    {
        [SerializeField] Color m_Color = Color.white;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";
        [SerializeField] bool m_BestFit;

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public bool resizeTextForBestFit
        {
            get { return m_BestFit; }
            set { m_BestFit = value; }
        }
    }

    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Selectable : MonoBehaviour
    {
        [SerializeField] bool m_Interactable = true;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        /// The Image on the same object (Unity's default target graphic).
        public Image image
        {
            // Unlike Unity, this stub always returns the Image on this object. Unity returns the
            // target graphic cast to Image, which may sit on another object or be null.
            get { return GetComponent<Image>(); }
        }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent
        {
            [SerializeField] List<Action> m_Calls = new List<Action>();

            public void AddListener(Action call)
            {
                m_Calls.Add(call);
            }

            public void RemoveAllListeners()
            {
                m_Calls.Clear();
            }

            /// Calls every listener; one that throws is logged and the others still run.
            public void Invoke()
            {
                foreach (Action call in m_Calls.ToArray())
                {
                    Engine.Guard(call);
                }
            }
        }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }
    }

    public class Slider : Selectable
    {
        [SerializeField] float m_MinValue;
        [SerializeField] float m_MaxValue = 1f;
        [SerializeField] float m_Value;

        public float minValue
        {
            get { return m_MinValue; }
            set { m_MinValue = value; this.value = m_Value; }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set { m_MaxValue = value; this.value = m_Value; }
        }

        public virtual float value
        {
            get { return m_Value; }
            // This stub only clamps. Unity's Slider also rounds when wholeNumbers is set and
            // invokes onValueChanged when the value changes.
            set { m_Value = Mathf.Clamp(value, m_MinValue, m_MaxValue); }
        }
    }

    public class InputField : Selectable
    {
        [SerializeField] string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }
}
