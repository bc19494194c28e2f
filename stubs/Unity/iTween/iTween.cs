// Stand-in for the iTween plug-in: MoveTo/ScaleTo/RotateTo/ValueTo run the target to the end over frames of the engine loop, then send "oncomplete".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only these ease types exist here, while iTween defines more; a string that names one of the
    /// missing types fails to parse and leaves the default easeOutExpo.
    /// </summary>
    public enum EaseType
    {
        easeInCubic,
        easeOutCubic,
        easeInOutCubic,
        easeOutSine,
        easeOutExpo,
        linear,
        spring,
        easeOutBounce,
        easeInBack,
        easeOutBack,
        easeInOutBack,
    }

    string mType;
    Hashtable mArgs;
    float mTime;
    float mDelay;
    float mElapsed = 0f;
    bool mRunning = false;
    bool mIsLocal;
    EaseType mEase;
    Vector3 mFrom;
    Vector3 mTo;
    float mFromValue;
    float mToValue;

    /// <summary>
    /// With an odd number of arguments, this stub silently drops the last one; iTween logs an error
    /// and returns null.
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        MoveTo(target, Hash("position", position, "time", time));
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, "move", args);
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        ScaleTo(target, Hash("scale", scale, "time", time));
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, "scale", args);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, "rotate", args);
    }

    /// <summary>Runs "from" to "to" (floats), sending each value to "onupdate" on "onupdatetarget".</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, "value", args);
    }

    /// <summary>Stops every tween on the target.</summary>
    public static void Stop(GameObject target)
    {
        Stop(target, "");
    }

    /// <summary>Stops the tweens on the target whose kind ("move", "scale", "rotate", "value", then "to") starts with type.</summary>
    public static void Stop(GameObject target, string type)
    {
        if (target == null) return;
        iTween[] tweens = target.GetComponents<iTween>();
        for (int i = 0; i < tweens.Length; ++i)
        {
            if ((tweens[i].mType + "to").StartsWith(type.ToLowerInvariant())) Stop(tweens[i]);
        }
    }

    static void Stop(iTween tween)
    {
        tween.mRunning = false;
        tween.enabled = false;
        Destroy(tween);
    }

    static void Launch(GameObject target, string type, Hashtable args)
    {
        if (target == null) return;
        Hashtable clean = new Hashtable();
        // Only the keys read by Launch, Begin, Target and Callback have any effect. Others, such
        // as "looptype" or "onstart", are ignored here, whereas iTween loops the tween and sends
        // the start callback.
        foreach (DictionaryEntry e in args) clean[e.Key.ToString().ToLowerInvariant()] = e.Value;
        // A newer tween of the same kind replaces the older one.
        Stop(target, type);
        iTween tween = target.AddComponent<iTween>();
        tween.mType = type;
        tween.mArgs = clean;
        tween.mTime = ToFloat(clean["time"], 1f);
        tween.mDelay = ToFloat(clean["delay"], 0f);
        tween.mIsLocal = clean["islocal"] is bool && (bool)clean["islocal"];
        tween.mEase = EaseType.easeOutExpo;
        object ease = clean["easetype"];
        if (ease is EaseType) tween.mEase = (EaseType)ease;
        else if (ease is string) Enum.TryParse<EaseType>((string)ease, true, out tween.mEase);
    }

    static float ToFloat(object value, float fallback)
    {
        if (value == null) return fallback;
        return Convert.ToSingle(value, System.Globalization.CultureInfo.InvariantCulture);
    }

    void Update()
    {
        if (mArgs == null) return;
        if (!mRunning)
        {
            mDelay -= Time.deltaTime;
            if (mDelay > 0f) return;
            Begin();
        }
        mElapsed += Time.deltaTime;
        float t = mTime > 0f ? Mathf.Clamp01(mElapsed / mTime) : 1f;
        Apply(Ease(mEase, t));
        if (t >= 1f)
        {
            Hashtable args = mArgs;
            mRunning = false;
            mArgs = null;
            Callback(args, "oncomplete");
            Destroy(this);
        }
    }

    /// <summary>Takes the start and end values when the tween starts (after its delay).</summary>
    void Begin()
    {
        mRunning = true;
        Transform t = transform;
        switch (mType)
        {
            case "move":
                mFrom = mIsLocal ? t.localPosition : t.position;
                mTo = Target("position", mFrom, true);
                if (mArgs.ContainsKey("speed")) mTime = Vector3.Distance(mFrom, mTo) / Mathf.Max(0.0001f, ToFloat(mArgs["speed"], 1f));
                break;
            case "scale":
                mFrom = t.localScale;
                mTo = Target("scale", mFrom, false);
                break;
            case "rotate":
                mFrom = mIsLocal ? t.localEulerAngles : t.eulerAngles;
                mTo = Target("rotation", mFrom, false);
                // Turns the short way round.
                for (int i = 0; i < 3; ++i) mTo[i] = mFrom[i] + Mathf.DeltaAngle(mFrom[i], mTo[i]);
                break;
            default:
                mFromValue = ToFloat(mArgs["from"], 0f);
                mToValue = ToFloat(mArgs["to"], 0f);
                break;
        }
    }

    Vector3 Target(string key, Vector3 current, bool position)
    {
        Vector3 to = current;
        object v = mArgs[key];
        if (v is Vector3) to = (Vector3)v;
        else if (v is Transform)
        {
            Transform tr = (Transform)v;
            if (!position) to = key == "scale" ? tr.localScale : tr.eulerAngles;
            else to = mIsLocal ? tr.localPosition : tr.position;
        }
        if (mArgs.ContainsKey("x")) to.x = ToFloat(mArgs["x"], to.x);
        if (mArgs.ContainsKey("y")) to.y = ToFloat(mArgs["y"], to.y);
        if (mArgs.ContainsKey("z")) to.z = ToFloat(mArgs["z"], to.z);
        return to;
    }

    void Apply(float f)
    {
        Transform t = transform;
        Vector3 v = mFrom + (mTo - mFrom) * f;
        switch (mType)
        {
            case "move":
                if (mIsLocal) t.localPosition = v;
                else t.position = v;
                break;
            case "scale":
                t.localScale = v;
                break;
            case "rotate":
                if (mIsLocal) t.localEulerAngles = v;
                else t.eulerAngles = v;
                break;
            default:
                mArgs["__value"] = mFromValue + (mToValue - mFromValue) * f;
                Callback(mArgs, "onupdate");
                break;
        }
    }

    /// <summary>Sends the method named under kind ("oncomplete", "onupdate") to kind + "target", or to the tweened object.</summary>
    void Callback(Hashtable args, string kind)
    {
        object method = args[kind];
        if (method == null) return;
        GameObject target = args[kind + "target"] as GameObject;
        if (target == null) target = gameObject;
        object param = kind == "onupdate" ? args["__value"] : args[kind + "params"];
        if (method is string)
        {
            if (param == null) target.SendMessage((string)method, SendMessageOptions.DontRequireReceiver);
            else target.SendMessage((string)method, param, SendMessageOptions.DontRequireReceiver);
        }
        else if (method is Action<object>)
        {
            ((Action<object>)method)(param);
        }
    }

    static float Ease(EaseType type, float t)
    {
        const float s = 1.70158f;
        switch (type)
        {
            case EaseType.linear: return t;
            case EaseType.easeInCubic: return t * t * t;
            case EaseType.easeOutCubic: t -= 1f; return t * t * t + 1f;
            case EaseType.easeInOutCubic:
                t *= 2f;
                if (t < 1f) return 0.5f * t * t * t;
                t -= 2f;
                return 0.5f * (t * t * t + 2f);
            case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI * 0.5f);
            case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
            case EaseType.spring: return (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
            case EaseType.easeInBack: return t * t * ((s + 1f) * t - s);
            case EaseType.easeOutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
            case EaseType.easeInOutBack:
                {
                    float s2 = s * 1.525f;
                    t *= 2f;
                    if (t < 1f) return 0.5f * (t * t * ((s2 + 1f) * t - s2));
                    t -= 2f;
                    return 0.5f * (t * t * ((s2 + 1f) * t + s2) + 2f);
                }
            case EaseType.easeOutBounce:
                if (t < 1f / 2.75f) return 7.5625f * t * t;
                if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                t -= 2.625f / 2.75f;
                return 7.5625f * t * t + 0.984375f;
        }
        return t;
    }
}
