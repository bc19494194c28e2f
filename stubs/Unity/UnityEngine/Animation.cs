// Stand-in for the engine's legacy animation (Animation, AnimationClip, AnimationState, AnimationEvent, AnimationCurve):
// clips and states hold what is set; Play marks a state playing for its clip length (nothing is animated). On a blank
// placeholder, the default clip and a clip asked by name are blank clips of the default length.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour, IEnumerable
    {
        List<AnimationState> m_States = new List<AnimationState>();
        AnimationClip m_Clip;

        // A missing prefab's animation has its (missing) default clip: a blank clip named after the object.
        public AnimationClip clip
        {
            get
            {
                // Unlike Unity, which gives null when no default clip is assigned, a placeholder
                // object here gets a blank one-second clip named after the object.
                if (m_Clip == null && gameObject != null && gameObject.IsPlaceholder)
                {
                    m_Clip = new AnimationClip();
                    m_Clip.name = gameObject.name;
                }
                return m_Clip;
            }
            set { m_Clip = value; }
        }
        public bool playAutomatically { get; set; }
        public WrapMode wrapMode { get; set; }
        public bool animatePhysics { get; set; }
        public bool animateOnlyIfVisible { get; set; }
        public AnimationCullingType cullingType { get; set; }
        public Bounds localBounds { get; set; }

        public Animation()
        {
            playAutomatically = true;
        }

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s = Find(name);
                // Unity gives null for a name with no state; on a placeholder this instead adds a
                // blank one-second clip under that name, so any name plays.
                if (s == null && gameObject != null && gameObject.IsPlaceholder)
                {
                    AnimationClip c = new AnimationClip();
                    c.name = name;
                    s = AddState(c, name);
                }
                return s;
            }
        }

        AnimationState Find(string name)
        {
            foreach (AnimationState s in m_States)
            {
                if (s.name == name)
                {
                    return s;
                }
            }
            return null;
        }

        AnimationState AddState(AnimationClip c, string name)
        {
            AnimationState s = new AnimationState();
            s.clip = c;
            s.name = name;
            s.wrapMode = c.wrapMode;
            s.length = c.length;
            m_States.Add(s);
            return s;
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in m_States)
                {
                    if (s.enabled && IsRunning(s))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Nothing is animated, so playing is judged by time: a Once clip of length 2 at speed 0.5
        /// counts as playing for 4 seconds after Play, and speed 0 counts as playing forever.
        /// </summary>
        static bool IsRunning(AnimationState s)
        {
            if (s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong || s.wrapMode == WrapMode.ClampForever)
            {
                return true;
            }
            return s.speed == 0f || Time.time - s.m_StartTime < s.length / Math.Abs(s.speed);
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = Find(name);
            return s != null && s.enabled && IsRunning(s);
        }

        public int GetClipCount()
        {
            return m_States.Count;
        }

        public AnimationClip GetClip(string name)
        {
            AnimationState s = Find(name);
            return s != null ? s.clip : null;
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null)
            {
                return;
            }
            AnimationState old = Find(newName);
            if (old != null)
            {
                m_States.Remove(old);
            }
            AddState(clip, newName);
        }

        public void AddClip(AnimationClip clip, string newName, WrapMode wrapMode, int layer)
        {
            AddClip(clip, newName);
            AnimationState s = Find(newName);
            if (s != null)
            {
                s.wrapMode = wrapMode;
                s.layer = layer;
            }
        }

        /// <summary>
        /// firstFrame and lastFrame are ignored: the whole clip is added, where Unity adds only
        /// that frame range.
        /// </summary>
        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame)
        {
            AddClip(clip, newName);
        }

        /// <summary>
        /// The frame range and addLoopFrame are ignored here as well.
        /// </summary>
        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame, bool addLoopFrame)
        {
            AddClip(clip, newName);
        }

        public void RemoveClip(AnimationClip clip)
        {
            m_States.RemoveAll(s => s.clip == clip);
        }

        public void RemoveClip(string clipName)
        {
            m_States.RemoveAll(s => s.name == clipName);
        }

        public bool Play()
        {
            if (clip != null)
            {
                if (Find(clip.name) == null)
                {
                    AddState(clip, clip.name);
                }
                return Play(clip.name);
            }
            return m_States.Count > 0 && Play(m_States[0].name);
        }

        public bool Play(PlayMode mode)
        {
            return Play();
        }

        public bool Play(string animation)
        {
            return Play(animation, PlayMode.StopSameLayer);
        }

        public bool Play(string animation, PlayMode mode)
        {
            AnimationState s = this[animation];
            if (s == null)
            {
                return false;
            }
            foreach (AnimationState o in m_States)
            {
                if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer))
                {
                    o.enabled = false;
                }
            }
            s.enabled = true;
            s.time = 0f;
            s.weight = 1f;
            s.m_StartTime = Time.time;
            return true;
        }

        /// <summary>
        /// All CrossFade overloads switch at once with no fade, where Unity fades in over
        /// fadeLength.
        /// </summary>
        public void CrossFade(string animation)
        {
            Play(animation);
        }

        public void CrossFade(string animation, float fadeLength)
        {
            Play(animation);
        }

        public void CrossFade(string animation, float fadeLength, PlayMode mode)
        {
            Play(animation, mode);
        }

        public void Blend(string animation)
        {
            Blend(animation, 1f, 0.3f);
        }

        public void Blend(string animation, float targetWeight)
        {
            Blend(animation, targetWeight, 0.3f);
        }

        /// <summary>
        /// Weight jumps straight to targetWeight here instead of fading over fadeLength, and the
        /// start time restarts.
        /// </summary>
        public void Blend(string animation, float targetWeight, float fadeLength)
        {
            AnimationState s = this[animation];
            if (s != null)
            {
                s.enabled = true;
                s.weight = targetWeight;
                s.m_StartTime = Time.time;
            }
        }

        public AnimationState PlayQueued(string animation)
        {
            return PlayQueued(animation, QueueMode.CompleteOthers, PlayMode.StopSameLayer);
        }

        public AnimationState PlayQueued(string animation, QueueMode queue)
        {
            return PlayQueued(animation, queue, PlayMode.StopSameLayer);
        }

        /// <summary>
        /// Unlike Unity, which queues a duplicate state after the others finish, this ignores
        /// queue, plays at once and returns the existing state.
        /// </summary>
        public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode)
        {
            Play(animation, mode);
            return this[animation];
        }

        public AnimationState CrossFadeQueued(string animation)
        {
            return PlayQueued(animation);
        }

        public AnimationState CrossFadeQueued(string animation, float fadeLength)
        {
            return PlayQueued(animation);
        }

        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue)
        {
            return PlayQueued(animation, queue);
        }

        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue, PlayMode mode)
        {
            return PlayQueued(animation, queue, mode);
        }

        public void Stop()
        {
            foreach (AnimationState s in m_States)
            {
                s.enabled = false;
                s.time = 0f;
            }
        }

        public void Stop(string name)
        {
            AnimationState s = Find(name);
            if (s != null)
            {
                s.enabled = false;
                s.time = 0f;
            }
        }

        public void Rewind()
        {
            foreach (AnimationState s in m_States)
            {
                s.time = 0f;
                s.m_StartTime = Time.time;
            }
        }

        public void Rewind(string name)
        {
            AnimationState s = Find(name);
            if (s != null)
            {
                s.time = 0f;
                s.m_StartTime = Time.time;
            }
        }

        /// <summary>
        /// Sample and SyncLayer do nothing here, since no values are animated.
        /// </summary>
        public void Sample()
        {
        }

        public void SyncLayer(int layer)
        {
        }

        public IEnumerator GetEnumerator()
        {
            return m_States.ToArray().GetEnumerator();
        }
    }

    public sealed class AnimationState : TrackedReference
    {
        internal float m_StartTime;

        public AnimationState()
        {
            speed = 1f;
            weight = 1f;
        }

        public bool enabled { get; set; }
        public float weight { get; set; }
        public WrapMode wrapMode { get; set; }
        public float time { get; set; }
        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }
        public float speed { get; set; }
        public float normalizedSpeed
        {
            get { return length > 0f ? speed / length : 0f; }
            set { speed = value * length; }
        }
        public float length { get; internal set; }
        public int layer { get; set; }
        public AnimationClip clip { get; internal set; }
        public string name { get; set; }
        public AnimationBlendMode blendMode { get; set; }

        /// <summary>
        /// Mixing transforms are ignored, so every state drives the whole object.
        /// </summary>
        public void AddMixingTransform(Transform mix) { }
        public void AddMixingTransform(Transform mix, bool recursive) { }
        public void RemoveMixingTransform(Transform mix) { }
    }

    public class TrackedReference
    {
    }

    public sealed class AnimationClip : Object
    {
        List<AnimationEvent> m_Events = new List<AnimationEvent>();

        /// <summary>
        /// Unity derives a clip's length from its curves and starts an empty clip at 0; here a new
        /// clip lasts 1 second and length can be set directly.
        /// </summary>
        public AnimationClip()
        {
            length = 1f;
            frameRate = 30f;
        }

        public float length { get; set; }
        public float frameRate { get; set; }
        public WrapMode wrapMode { get; set; }
        public Bounds localBounds { get; set; }
        public bool legacy { get; set; }

        public AnimationEvent[] events
        {
            get { return m_Events.ToArray(); }
            set { m_Events = new List<AnimationEvent>(value ?? new AnimationEvent[0]); }
        }

        public void AddEvent(AnimationEvent evt)
        {
            if (evt != null)
            {
                m_Events.Add(evt);
            }
        }

        /// <summary>
        /// The curve is not stored; only the clip length can grow to its last key time: a 1-second
        /// clip given a curve ending at 2.5 becomes 2.5 long, one ending at 0.5 stays 1.
        /// </summary>
        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            if (curve != null && curve.length > 0)
            {
                length = Math.Max(length, curve[curve.length - 1].time);
            }
        }

        /// <summary>
        /// No curves are kept, so clearing them does nothing and length stays as it was.
        /// </summary>
        public void ClearCurves()
        {
        }

        public void EnsureQuaternionContinuity()
        {
        }
    }

    public sealed class AnimationEvent
    {
        public AnimationEvent()
        {
            stringParameter = "";
            functionName = "";
        }

        public string stringParameter { get; set; }
        public float floatParameter { get; set; }
        public int intParameter { get; set; }
        public Object objectReferenceParameter { get; set; }
        public string functionName { get; set; }
        public float time { get; set; }
        public SendMessageOptions messageOptions { get; set; }
        public AnimationState animationState { get; internal set; }
    }

    public struct Keyframe
    {
        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
            inTangent = 0f;
            outTangent = 0f;
            tangentMode = 0;
        }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
            tangentMode = 0;
        }

        public float time { get; set; }
        public float value { get; set; }
        public float inTangent { get; set; }
        public float outTangent { get; set; }
        public int tangentMode { get; set; }
    }

    [Serializable]
    public class AnimationCurve
    {
        List<Keyframe> m_Keys = new List<Keyframe>();

        public AnimationCurve(params Keyframe[] keys)
        {
            if (keys != null)
            {
                m_Keys.AddRange(keys);
                m_Keys.Sort((a, b) => a.time.CompareTo(b.time));
            }
        }

        public AnimationCurve()
        {
        }

        public Keyframe[] keys
        {
            get { return m_Keys.ToArray(); }
            set
            {
                m_Keys = new List<Keyframe>(value ?? new Keyframe[0]);
                m_Keys.Sort((a, b) => a.time.CompareTo(b.time));
            }
        }

        public Keyframe this[int index] { get { return m_Keys[index]; } }
        public int length { get { return m_Keys.Count; } }
        public WrapMode preWrapMode { get; set; }
        public WrapMode postWrapMode { get; set; }

        public int AddKey(float time, float value)
        {
            return AddKey(new Keyframe(time, value));
        }

        /// <summary>
        /// Unity refuses a key at a time already taken and returns -1; here the duplicate is added
        /// and its sorted index returned.
        /// </summary>
        public int AddKey(Keyframe key)
        {
            m_Keys.Add(key);
            m_Keys.Sort((a, b) => a.time.CompareTo(b.time));
            return m_Keys.IndexOf(key);
        }

        public int MoveKey(int index, Keyframe key)
        {
            m_Keys[index] = key;
            m_Keys.Sort((a, b) => a.time.CompareTo(b.time));
            return m_Keys.IndexOf(key);
        }

        public void RemoveKey(int index)
        {
            m_Keys.RemoveAt(index);
        }

        /// <summary>
        /// Tangents are left as they are, where Unity recomputes them.
        /// </summary>
        public void SmoothTangents(int index, float weight)
        {
        }

        // Hermite interpolation between the keys around time (clamped at both ends).
        public float Evaluate(float time)
        {
            if (m_Keys.Count == 0)
            {
                return 0f;
            }
            if (time <= m_Keys[0].time)
            {
                return m_Keys[0].value;
            }
            Keyframe last = m_Keys[m_Keys.Count - 1];
            if (time >= last.time)
            {
                return last.value;
            }
            for (int i = 0; i < m_Keys.Count - 1; i++)
            {
                Keyframe a = m_Keys[i];
                Keyframe b = m_Keys[i + 1];
                if (time >= a.time && time <= b.time)
                {
                    float dt = b.time - a.time;
                    if (dt <= 0f)
                    {
                        return b.value;
                    }
                    float t = (time - a.time) / dt;
                    float t2 = t * t, t3 = t2 * t;
                    float h00 = 2f * t3 - 3f * t2 + 1f, h10 = t3 - 2f * t2 + t, h01 = -2f * t3 + 3f * t2, h11 = t3 - t2;
                    return h00 * a.value + h10 * dt * a.outTangent + h01 * b.value + h11 * dt * b.inTangent;
                }
            }
            return last.value;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float tangent = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0f));
        }

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
        }
    }

    public enum WrapMode
    {
        Once = 1,
        Loop = 2,
        PingPong = 4,
        Default = 0,
        ClampForever = 8,
        Clamp = 1
    }

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }

    public enum QueueMode
    {
        CompleteOthers = 0,
        PlayNow = 2
    }

    public enum AnimationBlendMode
    {
        Blend = 0,
        Additive = 1
    }

    public enum AnimationCullingType
    {
        AlwaysAnimate = 0,
        BasedOnRenderers = 1,
        BasedOnClipBounds = 2,
        BasedOnUserBounds = 3
    }
}
