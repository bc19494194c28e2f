using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Passes the events of an animation's clips on to another object: Bind names the animation and
/// the target, AddAniEvent adds an event to a clip; when the clip, playing, reaches the event's
/// time, the target gets the event's function by SendMessage (once per play of the clip).
/// </summary>
public class CAniEventNoticer : MonoBehaviour
{
    private class ClipEvent
    {
        public AnimationEvent m_Event;
        public bool m_Fired;
    }

    private Animation m_Ani = null;
    private GameObject m_Target = null;
    private Dictionary<string, List<ClipEvent>> m_Events = new Dictionary<string, List<ClipEvent>>();
    private Dictionary<string, float> m_PlayTime = new Dictionary<string, float>();

    public bool Bind(Animation ani, GameObject target)
    {
        m_Ani = ani;
        m_Target = target;
        return ani != null && target != null;
    }

    public void AddAniEvent(string clipName, AnimationEvent aniEvent)
    {
        if (string.IsNullOrEmpty(clipName) || aniEvent == null)
        {
            return;
        }
        List<ClipEvent> events;
        if (!m_Events.TryGetValue(clipName, out events))
        {
            events = new List<ClipEvent>();
            m_Events[clipName] = events;
        }
        ClipEvent clipEvent = new ClipEvent();
        clipEvent.m_Event = aniEvent;
        events.Add(clipEvent);
    }

    void Update()
    {
        if (m_Ani == null || m_Target == null)
        {
            return;
        }
        foreach (KeyValuePair<string, List<ClipEvent>> clip in m_Events)
        {
            if (!m_Ani.IsPlaying(clip.Key))
            {
                // The frame in which the clip ran to its end fires the events due up to its end (one
                // at the clip's length too); a new play of the clip fires its events again.
                float played;
                AnimationState ended = m_Ani[clip.Key];
                if (m_PlayTime.TryGetValue(clip.Key, out played) && ended != null)
                {
                    Fire(clip.Value, Mathf.Min(played + Time.deltaTime * ended.speed, ended.length));
                }
                m_PlayTime.Remove(clip.Key);
                for (int i = 0; i < clip.Value.Count; i++)
                {
                    clip.Value[i].m_Fired = false;
                }
                continue;
            }
            float time;
            m_PlayTime.TryGetValue(clip.Key, out time);
            AnimationState state = m_Ani[clip.Key];
            time += Time.deltaTime * (state != null ? state.speed : 1f);
            if (state != null && state.time > time)
            {
                time = state.time;
            }
            m_PlayTime[clip.Key] = time;
            Fire(clip.Value, time);
        }
    }

    private void Fire(List<ClipEvent> events, float time)
    {
        for (int i = 0; i < events.Count; i++)
        {
            ClipEvent clipEvent = events[i];
            if (!clipEvent.m_Fired && time >= clipEvent.m_Event.time)
            {
                clipEvent.m_Fired = true;
                Notice(clipEvent.m_Event);
            }
        }
    }

    private void Notice(AnimationEvent aniEvent)
    {
        if (m_Target == null || string.IsNullOrEmpty(aniEvent.functionName))
        {
            return;
        }
        m_Target.SendMessage(aniEvent.functionName, aniEvent.messageOptions);
    }
}
