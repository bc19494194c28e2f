/*
 * Switches a dance position between open and closed with one clip, but opening plays no animation.
 * Init must run first to register OnAniEnd, which shows the closed-position object and hides the
 * dancer renderer's object. SetPosState always shows the dancer and stops playback. Opening then
 * just hides the closed-position object, while closing plays the clip forward, or jumps to its end
 * and hides the dancer at once when showAni is false.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using UnityEngine;

public class RoomDancePosState_Normal : RoomDancePosStateBase
{
    //舞台上的p  这个东西随时都可以看见
    [SerializeField]
    private MeshRenderer m_RoomDancerRender;
    //当前组件上的动画 
    [SerializeField]
    private Animation m_OpenAni;
    //当前组件上的动画 关闭状态下的位置
    [SerializeField]
    private GameObject m_PosClose;


    public override void Init()
    {
        string strClip = m_OpenAni.clip.name;
        CommonLogicData.UnityLogic.AddAnimationEvent(strClip, m_OpenAni, m_OpenAni.gameObject, gameObject, "OnAniEnd");
    }

    void OnAniEnd(AnimationEvent e)
    {
        if (m_PosClose != null)
        {
            m_PosClose.SetActive(true);
        }
        if (m_RoomDancerRender != null)
        {
            m_RoomDancerRender.gameObject.SetActive(false);
        }
    }

    public override void SetPosState(RoomPosState state, bool showAni)
    {
        bool isOpen = false;
        if (state == RoomPosState.Open)
        {
            isOpen = true;
        }

        if(m_RoomDancerRender != null)
        {
            m_RoomDancerRender.gameObject.SetActive(true);
            m_RoomDancerRender.enabled = true;
        }

        // Stopping before the branch means that an opening call also halts a close still in
        // progress, leaving the clip on its current frame.
        if(m_OpenAni.isPlaying)
        {
            m_OpenAni.Stop();
        }

        if (isOpen)
        {
            if (m_PosClose != null)
            {
                m_PosClose.SetActive(!isOpen);
            }
        }
        else
        {
            // Forward playback; with showAni false it starts at the clip length, so the close
            // finishes at once.
            PlayAnimation(m_OpenAni, false, showAni);

            //不显示动画则立刻隐藏物体
            if (!showAni)
            {
                if (m_RoomDancerRender != null)
                {
                    m_RoomDancerRender.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Touches only the closed-position object, not the dancer renderer or the clip.
    /// </summary>
    public override void ClosePos()
    {
        if (m_PosClose != null)
        {
            m_PosClose.SetActive(false);
        }
    }
}
