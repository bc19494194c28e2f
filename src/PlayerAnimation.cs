/*
 * Wraps the Animation component on a body object and keeps its own record of clip states, the clip
 * it last started and the clips queued behind it. Every call goes through Ani, which adds an
 * Animation component to the body when it has none, so the first call can change the body.
 * CrossFade clears the queue, CrossFadeQueued adds to it, and Stop and DestroyClip clear
 * CurrentAnimation when they name it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The clips of a player's body by name and the one playing now (CurrentAnimation). Clips are
/// added with their wrap mode, layer and weight; a clip asset no file provides is a blank one.
/// </summary>
public class PlayerAnimation
{
    private GameObject m_Body;
    /// <summary>
    /// The last state set up for each clip name; adding a clip again under the same name replaces
    /// its entry.
    /// </summary>
    private Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
    /// <summary>
    /// Names queued by CrossFadeQueued while another clip was current; any CrossFade empties it.
    /// </summary>
    private List<string> m_Queue = new List<string>();

    public PlayerAnimation(GameObject body)
    {
        m_Body = body;
    }

    public string CurrentAnimation { get; private set; }

    public Animation Ani
    {
        get
        {
            // With no body there is no component to add, so every method that uses Ani does
            // nothing.
            if (m_Body == null)
            {
                return null;
            }
            Animation ani = m_Body.GetComponent<Animation>();
            if (ani == null)
            {
                ani = m_Body.AddComponent<Animation>();
            }
            return ani;
        }
    }

    public AnimationState AddClip(AnimationClip clip, string name)
    {
        // Defaults: play once, layer 0, weight 1, speed 1.
        return AddClip(clip, name, WrapMode.Once, 0, 1f, 1f);
    }

    public AnimationState AddClip(AnimationClip clip, string name, WrapMode mode, int layer)
    {
        return AddClip(clip, name, mode, layer, 1f, 1f);
    }

    public AnimationState AddClip(AnimationClip clip, string name, WrapMode mode, int layer, float weight)
    {
        return AddClip(clip, name, mode, layer, weight, 1f);
    }

    public AnimationState AddClip(AnimationClip clip, string name, WrapMode mode, int layer, float weight, float speed)
    {
        Animation ani = Ani;
        // An empty name returns null before a clip is added.
        if (ani == null || string.IsNullOrEmpty(name))
        {
            return null;
        }
        // A missing asset becomes an empty clip, so the name can still be played and crossfaded.
        if (clip == null)
        {
            clip = new AnimationClip();
        }
        ani.AddClip(clip, name);
        AnimationState state = ani[name];
        if (state != null)
        {
            state.wrapMode = mode;
            state.layer = layer;
            state.weight = weight;
            state.speed = speed;
            m_States[name] = state;
        }
        return state;
    }

    public AnimationClip GetClip(string name)
    {
        Animation ani = Ani;
        return ani != null ? ani.GetClip(name) : null;
    }

    public void DestroyClip(string name)
    {
        Animation ani = Ani;
        if (ani != null && ani.GetClip(name) != null)
        {
            ani.RemoveClip(name);
        }
        m_States.Remove(name);
        if (CurrentAnimation == name)
        {
            CurrentAnimation = null;
        }
    }

    public void CrossFade(string name)
    {
        Animation ani = Ani;
        // Names with no clip are ignored, so CurrentAnimation and the queue stay as they were.
        if (ani != null && ani.GetClip(name) != null)
        {
            ani.CrossFade(name);
            CurrentAnimation = name;
            m_Queue.Clear();
        }
    }

    public void CrossFade(string name, float fadeLength, PlayMode mode)
    {
        Animation ani = Ani;
        if (ani != null && ani.GetClip(name) != null)
        {
            ani.CrossFade(name, fadeLength, mode);
            CurrentAnimation = name;
            m_Queue.Clear();
        }
    }

    public void CrossFadeQueued(string name)
    {
        Animation ani = Ani;
        if (ani != null && ani.GetClip(name) != null)
        {
            ani.CrossFadeQueued(name);
            // A queued clip becomes current only while nothing is current; otherwise only its name
            // is added to m_Queue, and CurrentAnimation keeps the earlier name.
            if (CurrentAnimation == null)
            {
                CurrentAnimation = name;
            }
            else
            {
                m_Queue.Add(name);
            }
        }
    }

    public void Stop(string name)
    {
        Animation ani = Ani;
        if (ani != null)
        {
            ani.Stop(name);
        }
        // Cleared even when there is no body, so CurrentAnimation does not keep a stopped name.
        if (CurrentAnimation == name)
        {
            CurrentAnimation = null;
        }
    }

    public void Rewind(string name)
    {
        Animation ani = Ani;
        if (ani != null)
        {
            // Only the playback time changes; CurrentAnimation and the queue stay as they are.
            ani.Rewind(name);
        }
    }
}
