// Stand-in for the LeanTween tweening library: the calls the scripts make, written from them. Each tween
// eases its object to the target over unscaled time on the engine's frames, then runs its complete action
// once; a cancelled tween runs nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
    internal GameObject m_Target;
    internal float m_Time, m_Delay, m_Elapsed;
    internal bool m_Started;
    internal Action<Transform> m_Begin;
    internal Action<Transform, float> m_Apply;
    internal Action m_OnComplete;
    internal object m_OnCompleteParam;

    public LTDescr setDelay(float delay) { m_Delay = delay; return this; }
    public LTDescr setOnComplete(Action onComplete) { m_OnComplete = onComplete; return this; }
    /// <summary>
    /// The parameter is only stored: this stub's complete action takes no argument, so nothing
    /// receives it, whereas LeanTween passes it to a complete callback that takes an object.
    /// </summary>
    public LTDescr setOnCompleteParam(object onCompleteParam) { m_OnCompleteParam = onCompleteParam; return this; }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LTDescr Add(GameObject target, float time, Action<Transform> begin, Action<Transform, float> apply)
    {
        var d = new LTDescr { m_Target = target, m_Time = time, m_Begin = begin, m_Apply = apply };
        tweens.Add(d);
        return d;
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        Vector3 from = default;
        return Add(gameObject, time, t => from = t.localPosition, (t, k) => t.localPosition = Vector3.Lerp(from, to, k));
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        float from = 0;
        return Add(gameObject, time, t => from = t.localPosition.x,
            (t, k) => t.localPosition = new Vector3(Mathf.Lerp(from, to, k), t.localPosition.y, t.localPosition.z));
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        float from = 0;
        return Add(gameObject, time, t => from = t.localPosition.y,
            (t, k) => t.localPosition = new Vector3(t.localPosition.x, Mathf.Lerp(from, to, k), t.localPosition.z));
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Vector3 from = default;
        return Add(gameObject, time, t => from = t.localScale, (t, k) => t.localScale = Vector3.Lerp(from, to, k));
    }

    public static LTDescr rotate(GameObject gameObject, Vector3 to, float time)
    {
        Quaternion from = default;
        return Add(gameObject, time, t => from = t.localRotation, (t, k) => t.localRotation = Quaternion.Slerp(from, Quaternion.Euler(to), k));
    }

    public static void cancel(GameObject gameObject) => tweens.RemoveAll(d => ReferenceEquals(d.m_Target, gameObject));

    internal static void Reset() => tweens.Clear();

    internal static void Update(float delta)
    {
        foreach (LTDescr d in tweens.ToArray())
        {
            if (!tweens.Contains(d)) continue;
            if (!d.m_Target) { tweens.Remove(d); continue; }
            if (d.m_Delay > 0) { d.m_Delay -= delta; continue; }
            if (!d.m_Started) { d.m_Started = true; d.m_Begin(d.m_Target.transform); }
            d.m_Elapsed += delta;
            float k = d.m_Time <= 0 ? 1f : Mathf.Clamp01(d.m_Elapsed / d.m_Time);
            d.m_Apply(d.m_Target.transform, k);
            if (k < 1f) continue;
            tweens.Remove(d);
            d.m_OnComplete?.Invoke();
        }
    }
}
