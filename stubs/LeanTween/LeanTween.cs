// Stand-in for LeanTween: the tweens that the code starts (move, scale, alpha, rotate) and sequences, ticked each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
    internal GameObject target;
    internal float time, delay, passed;
    internal int repeat = 1;
    internal Func<Action<float>> begin;
    internal Action<float> set;
    internal Action onComplete;
    internal Func<float, float> ease = k => k;
    internal bool done;

    public LTDescr setEaseLinear() { ease = k => k; return this; }
    public LTDescr setEaseInSine() { ease = k => 1f - Mathf.Cos(k * Mathf.PI / 2f); return this; }
    public LTDescr setEaseInQuad() { ease = k => k * k; return this; }
    public LTDescr setEaseOutQuad() { ease = k => k * (2f - k); return this; }
    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    // -1 repeats forever; each round starts again from the values the first one started from.
    public LTDescr setRepeat(int repeat) { this.repeat = repeat; return this; }

    internal void Tick(float dt)
    {
        if (target is null ? begin != null : target == null) { done = true; return; }
        passed += dt;
        if (passed < delay - 1e-4f) return;
        if (set == null && begin != null) set = begin();
        float k = time <= 0f ? 1f : (passed - delay) / time;
        if (k > 0.9999f) k = 1f;
        if (set != null) set(ease(Mathf.Clamp01(k)));
        if (k < 1f) return;
        if (repeat < 0 || --repeat > 0) { passed = delay; return; }
        done = true;
        if (onComplete != null) onComplete();
    }
}

public class LTSeq
{
    private float total;

    // The tween starts when the ones appended before it have ended.
    public LTSeq append(LTDescr tween)
    {
        tween.delay += total;
        total = tween.delay + tween.time;
        return this;
    }

    // The callback runs when the tweens appended before it have ended.
    public LTSeq append(Action callback)
    {
        LeanTween.Add(new LTDescr { delay = total, onComplete = callback });
        return this;
    }
}

public static class LeanTween
{
    private static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LeanTween()
    {
        EngineHost.Ticked += Update;
        EngineHost.Resetting += () => tweens.Clear();
    }

    internal static LTDescr Add(LTDescr d)
    {
        tweens.Add(d);
        return d;
    }

    private static void Update()
    {
        float dt = Time.deltaTime;
        foreach (LTDescr d in tweens.ToArray())
            if (!d.done) d.Tick(dt);
        tweens.RemoveAll(d => d.done);
    }

    // begin runs when the tween starts (after its delay): it reads the start values and gives the setter of the eased progress.
    private static LTDescr Tween(GameObject go, float time, Func<Transform, Action<float>> begin)
    {
        return Add(new LTDescr { target = go, time = time, begin = () => begin(go.transform) });
    }

    private static float Lerp(float from, float to, float k) { return from + (to - from) * k; }

    public static LTSeq sequence(bool initSequence = true) { return new LTSeq(); }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        return Tween(gameObject, time, t => { Vector3 from = t.position; return k => t.position = from + (to - from) * k; });
    }

    public static LTDescr moveY(GameObject gameObject, float to, float time)
    {
        return Tween(gameObject, time, t => { float from = t.position.y; return k => { Vector3 p = t.position; p.y = Lerp(from, to, k); t.position = p; }; });
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        return Tween(gameObject, time, t => { float from = t.localPosition.y; return k => { Vector3 p = t.localPosition; p.y = Lerp(from, to, k); t.localPosition = p; }; });
    }

    public static LTDescr moveLocalZ(GameObject gameObject, float to, float time)
    {
        return Tween(gameObject, time, t => { float from = t.localPosition.z; return k => { Vector3 p = t.localPosition; p.z = Lerp(from, to, k); t.localPosition = p; }; });
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        return Tween(gameObject, time, t => { Vector3 from = t.localScale; return k => t.localScale = from + (to - from) * k; });
    }

    // Turns the object's local rotation x to the value given, keeping y and z.
    public static LTDescr rotateX(GameObject gameObject, float to, float time)
    {
        return Tween(gameObject, time, t => { Vector3 from = t.localEulerAngles; return k => t.localEulerAngles = new Vector3(Lerp(from.x, to, k), from.y, from.z); });
    }

    // Turns the object by add degrees about axis (in its own space) over time.
    public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float add, float time)
    {
        return Tween(gameObject, time, t =>
        {
            Quaternion from = t.localRotation;
            Vector3 n = axis.normalized;
            return k =>
            {
                float half = add * k * Mathf.Deg2Rad / 2f, s = Mathf.Sin(half);
                t.localRotation = from * new Quaternion(n.x * s, n.y * s, n.z * s, Mathf.Cos(half));
            };
        });
    }

    // Fades the alpha of the materials of the object and its children.
    public static LTDescr alpha(GameObject gameObject, float to, float time)
    {
        return Tween(gameObject, time, t =>
        {
            List<Material> materials = new List<Material>();
            Collect(t, materials);
            float from = materials.Count > 0 ? materials[0].color.a : 1f;
            return k =>
            {
                foreach (Material m in materials) { Color c = m.color; c.a = Lerp(from, to, k); m.color = c; }
            };
        });
    }

    private static void Collect(Transform t, List<Material> materials)
    {
        MeshRenderer r = t.GetComponent<MeshRenderer>();
        if (r != null) materials.AddRange(r.materials);
        for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), materials);
    }
}
