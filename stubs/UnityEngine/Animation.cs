// Stand-ins for UnityEngine's animation types, with nothing animated: an Animator keeps the state it was told to
// play and its parameters, a clip keeps a name and a length, a curve evaluates its keys linearly.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string m_Name;
        public bool IsName(string name) { return m_Name == name; }
    }

    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
        string m_State = string.Empty;

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
        public void Play(string stateName, int layer, float normalizedTime) { m_State = stateName; }
        public void SetBool(string name, bool value) { m_Bools[name] = value; }
        public bool GetBool(string name) { bool v; return m_Bools.TryGetValue(name, out v) && v; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { m_Name = m_State }; }
    }

    // A clip asset (a blank ".anim" placeholder): its name, and a length of one second.
    public sealed class AnimationClip : Object
    {
        public float length { get { return 1f; } }
    }

    [Serializable]
    public struct Keyframe
    {
        [SerializeField] float m_Time;
        [SerializeField] float m_Value;
        public Keyframe(float time, float value) { m_Time = time; m_Value = value; }
        public float time { get { return m_Time; } set { m_Time = value; } }
        public float value { get { return m_Value; } set { m_Value = value; } }
    }

    // The view gives the keys: {"keys": [{"time": 0, "value": 0}, ...]}.
    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] Keyframe[] m_Keys = new Keyframe[0];
        public Keyframe[] keys { get { return m_Keys; } set { m_Keys = value ?? new Keyframe[0]; Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time)); } }

        public float Evaluate(float time)
        {
            if (m_Keys.Length == 0) return 0f;
            if (time <= m_Keys[0].time) return m_Keys[0].value;
            for (int i = 1; i < m_Keys.Length; i++)
            {
                Keyframe a = m_Keys[i - 1], b = m_Keys[i];
                if (time <= b.time) return b.time > a.time ? Mathf.Lerp(a.value, b.value, (time - a.time) / (b.time - a.time)) : b.value;
            }
            return m_Keys[m_Keys.Length - 1].value;
        }
    }
}
