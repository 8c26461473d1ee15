// Stands in for iTween (the tweening plug-in, global namespace): written from the callers in src/.
// A tween is an iTween component added to the target GameObject; its Update advances the tween over
// the player loop (scaled time) and calls the "onupdate"/"oncomplete" targets by SendMessage.
// Keys (case-insensitive, as the callers write both "easetype" and "easeType"): time, speed, delay,
// easetype, looptype, islocal, position, rotation, x/y/z, from, to, onstart/onupdate/oncomplete with
// their *target and *params. A value the stand-in cannot use (e.g. a number as "rotation") leaves that
// part unchanged.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutCubic, easeInOutQuint, easeOutExpo }
    public enum LoopType { none, loop, pingPong }

    enum Kind { Move, Rotate, Color, Value }

    Kind kind;
    Dictionary<string, object> args;
    float duration, delay, elapsed;
    EaseType ease = EaseType.easeOutExpo;
    LoopType loop = LoopType.none;
    bool started, reverse, paused, done, local;
    // start/end values: vectors for move/rotate/value, colours for color/value, one float for numbers
    Vector3 v0, v1, vEnd;
    Color c0, c1;
    float f0, f1;
    enum ValueType { Float, Vector3, Vector2, Color }
    ValueType vtype;
    Renderer[] renderers;
    Color[] rendererStart;

    // ---- launchers ----
    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        if (args.Length % 2 != 0) Debug.LogError("iTween.Hash: an odd number of arguments");
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }
    public static void RotateTo(GameObject target, Vector3 rotation, float time) { RotateTo(target, Hash("rotation", rotation, "time", time)); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Kind.Value, args); }
    public static void ColorTo(GameObject target, Color color, float time) { Launch(target, Kind.Color, Hash("color", color, "time", time)); }

    public static void Stop() { foreach (var t in FindObjectsOfType<iTween>()) t.Kill(); }
    public static void Stop(GameObject target) { if (target != null) foreach (var t in target.GetComponents<iTween>()) t.Kill(); }
    public static void Pause() { foreach (var t in FindObjectsOfType<iTween>()) t.paused = true; }
    public static void Resume() { foreach (var t in FindObjectsOfType<iTween>()) t.paused = false; }

    static void Launch(GameObject target, Kind kind, Hashtable table)
    {
        if (target == null || table == null) return;
        var a = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        foreach (DictionaryEntry e in table) if (e.Key is string k) a[k] = e.Value;
        // a new move/rotate/color tween replaces the one of the same kind already on the object; value tweens run side by side
        if (kind != Kind.Value) foreach (var old in target.GetComponents<iTween>()) if (old.kind == kind && !old.done) old.Kill();
        var t = target.AddComponent<iTween>();
        t.kind = kind; t.args = a;
        t.delay = Num(a, "delay", 0f);
        t.local = a.TryGetValue("islocal", out var il) && il is bool b && b;
        if (a.TryGetValue("easetype", out var et)) t.ease = et is EaseType ee ? ee : Enum.TryParse(et + "", true, out EaseType ep) ? ep : t.ease;
        if (a.TryGetValue("looptype", out var lt)) t.loop = lt is LoopType ll ? ll : Enum.TryParse(lt + "", true, out LoopType lp) ? lp : t.loop;
    }

    void Kill() { done = true; Destroy(this); }

    // ---- running ----
    void Update()
    {
        if (done || paused || args == null) return;
        float dt = Time.deltaTime;
        if (!started)
        {
            if ((delay -= dt) > 0f) return;
            if (!Begin()) { Kill(); return; }
            started = true;
            Send("onstart", null);
        }
        elapsed += dt;
        float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
        bool end = t >= 1f;
        Apply(reverse ? 1f - t : t, end);
        if (!end) return;
        if (loop == LoopType.none)
        {
            done = true;
            Send("oncomplete", Arg("oncompleteparams"));
            Destroy(this);
            return;
        }
        elapsed = 0f;
        if (loop == LoopType.pingPong) reverse = !reverse;
    }

    bool Begin()
    {
        var tr = transform;
        float distance;
        switch (kind)
        {
            case Kind.Move:
                v0 = local ? tr.localPosition : tr.position;
                v1 = v0;
                var p = Arg("position");
                if (p is Vector3 pv) v1 = pv; else if (p is Transform pt) v1 = local ? pt.localPosition : pt.position;
                v1 = Axes(v1);
                distance = Vector3.Distance(v0, v1);
                break;
            case Kind.Rotate:
                v0 = local ? tr.localEulerAngles : tr.eulerAngles;
                v1 = v0;
                var r = Arg("rotation");
                if (r is Vector3 rv) v1 = rv; else if (r is Transform rt) v1 = local ? rt.localEulerAngles : rt.eulerAngles;
                v1 = vEnd = Axes(v1);
                // the shortest way round on each axis
                v1 = new Vector3(v0.x + Delta(v0.x, v1.x), v0.y + Delta(v0.y, v1.y), v0.z + Delta(v0.z, v1.z));
                distance = Vector3.Distance(v0, v1);
                break;
            case Kind.Color:
                c1 = Arg("color") is Color cc ? cc : Color.white;
                renderers = GetComponentsInChildren<Renderer>();
                rendererStart = new Color[renderers.Length];
                for (int i = 0; i < renderers.Length; i++) rendererStart[i] = renderers[i].material != null ? renderers[i].material.color : Color.white;
                distance = 1f;
                break;
            default:
                var from = Arg("from"); var to = Arg("to");
                // Only from and to are required here, though iTween's ValueTo also logs an error
                // and starts nothing when "onupdate" is missing.
                if (from == null || to == null) { Debug.LogError("iTween.ValueTo: \"from\" and \"to\" are required"); return false; }
                if (from is Color fc && to is Color tc) { vtype = ValueType.Color; c0 = fc; c1 = tc; distance = 1f; }
                else if (from is Vector3 fv && to is Vector3 tv) { vtype = ValueType.Vector3; v0 = fv; v1 = tv; distance = Vector3.Distance(fv, tv); }
                else if (from is Vector2 f2 && to is Vector2 t2) { vtype = ValueType.Vector2; v0 = f2; v1 = t2; distance = Vector3.Distance(v0, v1); }
                else if (IsNumber(from) && IsNumber(to))
                {
                    // iTween casts int and double arguments to float, so numbers reach "onupdate" as floats
                    vtype = ValueType.Float;
                    f0 = Convert.ToSingle(from); f1 = Convert.ToSingle(to); distance = Math.Abs(f1 - f0);
                }
                else { Debug.LogError("iTween.ValueTo: unsupported \"from\"/\"to\" types"); return false; }
                break;
        }
        float speed = Num(args, "speed", 0f);
        duration = speed > 0f ? distance / speed : Num(args, "time", 1f);
        return true;
    }

    void Apply(float t, bool end)
    {
        // the exact end value on the last step (the callers compare with ==)
        bool atTo = end && !reverse, atFrom = end && reverse;
        float e = Ease(t);
        var tr = transform;
        switch (kind)
        {
            case Kind.Move:
                var pos = atTo ? v1 : atFrom ? v0 : Vector3.LerpUnclamped(v0, v1, e);
                if (local) tr.localPosition = pos; else tr.position = pos;
                Send("onupdate", Arg("onupdateparams"));
                break;
            case Kind.Rotate:
                var rot = atTo ? vEnd : atFrom ? v0 : Vector3.LerpUnclamped(v0, v1, e);
                if (local) tr.localEulerAngles = rot; else tr.eulerAngles = rot;
                Send("onupdate", Arg("onupdateparams"));
                break;
            case Kind.Color:
                for (int i = 0; i < renderers.Length; i++)
                    if (renderers[i] != null && renderers[i].material != null)
                        renderers[i].material.color = atTo ? c1 : atFrom ? rendererStart[i] : Lerp(rendererStart[i], c1, e);
                Send("onupdate", Arg("onupdateparams"));
                break;
            default:
                object v;
                switch (vtype)
                {
                    case ValueType.Color: v = atTo ? c1 : atFrom ? c0 : Lerp(c0, c1, e); break;
                    case ValueType.Vector3: v = atTo ? v1 : atFrom ? v0 : Vector3.LerpUnclamped(v0, v1, e); break;
                    case ValueType.Vector2: { var w = atTo ? v1 : atFrom ? v0 : Vector3.LerpUnclamped(v0, v1, e); v = new Vector2(w.x, w.y); break; }
                    default: v = atTo ? f1 : atFrom ? f0 : f0 + (f1 - f0) * e; break;
                }
                Send("onupdate", v);
                break;
        }
    }

    void Send(string key, object param)
    {
        if (!(Arg(key) is string method) || method.Length == 0) return;
        var target = Arg(key + "target") as GameObject ?? gameObject;
        if (target == null) return;
        if (param == null) target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
        else target.SendMessage(method, param, SendMessageOptions.DontRequireReceiver);
    }

    // ---- helpers ----
    object Arg(string key) { return args.TryGetValue(key, out var v) ? v : null; }
    static bool IsNumber(object o) { return o is float || o is int || o is double || o is long || o is short || o is byte; }
    static float Num(Dictionary<string, object> a, string key, float dflt) { return a.TryGetValue(key, out var o) && IsNumber(o) ? Convert.ToSingle(o) : dflt; }
    Vector3 Axes(Vector3 v)
    {
        if (args.TryGetValue("x", out var x) && IsNumber(x)) v.x = Convert.ToSingle(x);
        if (args.TryGetValue("y", out var y) && IsNumber(y)) v.y = Convert.ToSingle(y);
        if (args.TryGetValue("z", out var z) && IsNumber(z)) v.z = Convert.ToSingle(z);
        return v;
    }
    static float Delta(float from, float to) { float d = (to - from) % 360f; if (d > 180f) d -= 360f; else if (d < -180f) d += 360f; return d; }
    static Color Lerp(Color a, Color b, float t) { return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t); }

    float Ease(float t)
    {
        switch (ease)
        {
            case EaseType.linear: return t;
            case EaseType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - (float)Math.Pow(2f - 2f * t, 3) / 2f;
            case EaseType.easeInOutQuint: return t < 0.5f ? 16f * t * t * t * t * t : 1f - (float)Math.Pow(2f - 2f * t, 5) / 2f;
            default: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10f * t);
        }
    }
}
