// Stand-in for DOTween (DG.Tweening): tweens of transforms that advance with the engine's frames, through one
// hidden updater object, and call their callbacks; no easing curves beyond linear.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal float m_Duration, m_Elapsed;
        internal bool m_Playing = true, m_Completed, m_Killed, m_Started;
        internal TweenCallback m_OnComplete, m_OnStart, m_OnUpdate;
        internal abstract void Apply(float t);
        internal abstract bool TargetAlive { get; }

        internal void Advance(float dt)
        {
            if (m_Killed || m_Completed || !m_Playing) return;
            if (!TargetAlive) { m_Killed = true; return; }
            if (!m_Started) { m_Started = true; if (m_OnStart != null) m_OnStart(); }
            m_Elapsed = Math.Min(m_Elapsed + dt, m_Duration);
            // The fraction goes to the setter unchanged, so motion is linear here, whereas DOTween
            // eases with OutQuad by default.
            Apply(m_Duration <= 0f ? 1f : m_Elapsed / m_Duration);
            if (m_OnUpdate != null) m_OnUpdate();
            if (m_Elapsed >= m_Duration) Complete();
        }
        internal void Complete()
        {
            if (m_Completed || m_Killed) return;
            m_Completed = true;
            if (TargetAlive) Apply(1f);
            if (m_OnComplete != null) m_OnComplete();
        }
        public void Kill(bool complete = false) { if (complete) Complete(); m_Killed = true; }
    }

    public class Tweener : Tween
    {
        readonly Func<bool> m_Alive;
        readonly Action<float> m_Setter;
        internal Tweener(Func<bool> alive, Action<float> setter, float duration)
        {
            m_Alive = alive; m_Setter = setter; m_Duration = duration;
            DOTween.Add(this);
        }
        internal override void Apply(float t) { m_Setter(t); }
        internal override bool TargetAlive { get { return m_Alive(); } }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.m_OnComplete = action; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.m_OnStart = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.m_OnUpdate = action; return t; }
    }

    public static class DOTween
    {
        static readonly List<Tween> s_Tweens = new List<Tween>();
        static DOTweenComponent s_Updater;

        internal static void Add(Tween t)
        {
            if (!s_Updater)
            {
                s_Tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                s_Updater = go.AddComponent<DOTweenComponent>();
            }
            s_Tweens.Add(t);
        }
        internal static void Update(float dt)
        {
            foreach (Tween t in s_Tweens.ToArray()) t.Advance(dt);
            s_Tweens.RemoveAll(t => t.m_Killed || t.m_Completed);
        }
        public static int CompleteAll()
        {
            Tween[] all = s_Tweens.ToArray();
            foreach (Tween t in all) t.Complete();
            s_Tweens.RemoveAll(t => t.m_Completed);
            // This count includes every tween still listed, even one killed since the last frame
            // that Complete skips. DOTween counts only the tweens it actually completed.
            return all.Length;
        }
    }

    public sealed class DOTweenComponent : MonoBehaviour
    {
        void Update() { DOTween.Update(Time.deltaTime); }
    }

    public static class ShortcutExtensions
    {
        static Tweener Vector(Transform t, Func<Vector3> get, Action<Vector3> set, Vector3 to, float duration)
        {
            Vector3 from = get();
            bool first = true;
            return new Tweener(() => t, k => { if (first) { from = get(); first = false; } set(Vector3.LerpUnclamped(from, to, k)); }, duration);
        }
        /// <summary>
        /// Snapping is ignored here and in DOLocalMove and DOMove, whereas DOTween rounds the
        /// tweened values to whole numbers when it is true.
        /// </summary>
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Vector(target, () => target.localPosition, v => target.localPosition = v, new Vector3(target.localPosition.x, endValue, target.localPosition.z), duration);
        }
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, () => target.position, v => target.position = v, endValue, duration);
        }
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return Vector(target, () => target.localScale, v => target.localScale = v, Vector3.one * endValue, duration);
        }
        public static Tweener DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            Quaternion from = target.rotation;
            bool first = true;
            return new Tweener(() => target, k => { if (first) { from = target.rotation; first = false; } target.rotation = Quaternion.Slerp(from, endValue, k); }, duration);
        }
    }
}
