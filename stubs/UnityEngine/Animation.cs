// Stand-in for the Unity engine: legacy Animation. A clip has a length, events (a method called
// through the object's scripts at their time) and an m_IsActive curve that shows or hides the object.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animation : Behaviour
    {
        [SerializeField] AnimationClip m_Clip;
        [SerializeField] List<AnimationClip> m_Clips = new List<AnimationClip>();
        [SerializeField] List<string> m_Names = new List<string>();
        AnimationClip playing;
        double time;
        bool firstStep;

        /// The default clip; the first one added unless set.
        public AnimationClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            int i = m_Names.IndexOf(newName);
            if (i >= 0)
            {
                m_Clips[i] = clip;
            }
            else
            {
                m_Names.Add(newName);
                m_Clips.Add(clip);
            }
            if (m_Clip == null)
            {
                m_Clip = clip;
            }
        }

        /// Starts the named clip from its beginning (only on an active object).
        public bool Play(string animation)
        {
            int i = m_Names.IndexOf(animation);
            if (i < 0)
            {
                Debug.LogWarning("The AnimationClip '" + animation + "' used by the Animation component '" + name + "' must be added before it can be played.");
                return false;
            }
            if (!gameObject.activeInHierarchy || !enabled)
            {
                return false;
            }
            playing = m_Clips[i];
            time = 0;
            firstStep = true;
            return true;
        }

        public void Stop()
        {
            playing = null;
        }

        /// Advances the playing clip: events in (previous, now] (the first step from 0 included),
        /// then the m_IsActive curve at now; the clip stops at its end.
        internal void Step(float dt)
        {
            AnimationClip c = playing;
            if (c == null || !enabled)
            {
                return;
            }
            double prev = time, len = c.length;
            time = time + dt >= len - 1e-5 ? len : time + dt;
            foreach (AnimationEvent e in c.events)
            {
                if ((e.time > prev || (firstStep && e.time >= prev)) && e.time <= time)
                {
                    Engine.SendEvent(gameObject, e);
                    if (playing != c || !this)
                    {
                        return;
                    }
                }
            }
            firstStep = false;
            foreach (AnimationClip.Curve curve in c.curves)
            {
                // Only m_IsActive curves on a GameObject are applied here, and every other curve
                // is kept but ignored, whereas Unity's legacy Animation animates each property a
                // clip binds.
                if (curve.type == typeof(GameObject) && curve.property == "m_IsActive")
                {
                    Transform target = curve.path == "" ? transform : transform.Find(curve.path);
                    if (target != null)
                    {
                        target.gameObject.SetActive(curve.curve.Evaluate((float)time) >= 0.5f);
                    }
                }
            }
            // Every clip stops at its end because the stub has no wrapMode, so unlike Unity, a
            // clip set to loop or ping-pong is not repeated.
            if (time >= len && playing == c)
            {
                playing = null;
            }
        }
    }

    public sealed class AnimationClip : Object
    {
        internal class Curve
        {
            public string path;
            public Type type;
            public string property;
            public AnimationCurve curve;
        }

        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
        internal readonly List<Curve> curves = new List<Curve>();
        float m_Length = -1;

        /// Set by the maker, or else the time of the last key or event.
        public float length
        {
            get
            {
                if (m_Length >= 0)
                {
                    return m_Length;
                }
                float len = 0;
                foreach (AnimationEvent e in events)
                {
                    len = Math.Max(len, e.time);
                }
                foreach (Curve c in curves)
                {
                    foreach (Keyframe k in c.curve.keys)
                    {
                        len = Math.Max(len, k.time);
                    }
                }
                return len;
            }
            set { m_Length = value; }
        }

        public void AddEvent(AnimationEvent evt)
        {
            int i = events.FindLastIndex(e => e.time <= evt.time);
            events.Insert(i + 1, evt);
        }

        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            curves.RemoveAll(c => c.path == relativePath && c.type == type && c.property == propertyName);
            if (curve != null)
            {
                curves.Add(new Curve { path = relativePath, type = type, property = propertyName, curve = curve });
            }
        }
    }

    public sealed class AnimationEvent
    {
        public float time { get; set; }
        public string functionName { get; set; }
        public string stringParameter { get; set; }
        public int intParameter { get; set; }
    }

    [Serializable]
    public struct Keyframe
    {
        [SerializeField] float m_Time;
        [SerializeField] float m_Value;

        public Keyframe(float time, float value)
        {
            m_Time = time;
            m_Value = value;
        }

        public float time
        {
            get { return m_Time; }
        }

        public float value
        {
            get { return m_Value; }
        }
    }

    /// Keys held constant until the next key (the way a bool property such as m_IsActive samples).
    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] Keyframe[] m_Keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            m_Keys = (Keyframe[])(keys ?? new Keyframe[0]).Clone();
            Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time));
        }

        public Keyframe[] keys
        {
            get { return (Keyframe[])m_Keys.Clone(); }
        }

        public float Evaluate(float time)
        {
            if (m_Keys.Length == 0)
            {
                return 0;
            }
            float v = m_Keys[0].value;
            foreach (Keyframe k in m_Keys)
            {
                if (k.time <= time + 1e-6f)
                {
                    v = k.value;
                }
            }
            return v;
        }
    }
}
