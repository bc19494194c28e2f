/*
 * Drives a dance position with two clips, an open clip and a close clip, chained through animation
 * events that Init registers. SetPosState stores the target state and showAni, shows the dancer
 * and stops both clips. To open it plays the close clip backward; to close it plays the open clip
 * forward. The open clip's event starts the close clip forward when the stored state is Close, and
 * the close clip's event starts the open clip backward when the stored state is Open.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using UnityEngine;

public class RoomDancePosState_Transition : RoomDancePosStateBase
{
    [SerializeField]
    private Animation m_AniOpen;

    [SerializeField]
    private Animation m_AniClose;

    [SerializeField]
    private MeshRenderer m_RoomDancerRender;

    [SerializeField]
    private GameObject m_PosClose;

    private RoomPosState mState;
    private bool mShowAni;

    public override void Init()
    {
        string strClip = m_AniOpen.clip.name;
        CommonLogicData.UnityLogic.AddAnimationEvent(strClip, m_AniOpen, m_AniOpen.gameObject, gameObject, "OnAniOpenEnd");
        strClip = m_AniClose.clip.name;
        CommonLogicData.UnityLogic.AddAnimationEvent(strClip, m_AniClose, m_AniClose.gameObject, gameObject, "OnAniCloseEnd");
    }

    
    public override void SetPosState(RoomPosState state, bool showAni)
    {
        // Stored because the event handlers run later and choose the next clip from these values,
        // so a newer call changes what the chain does.
        mState = state;
        mShowAni = showAni;

        bool isOpen = false;
        if (state == RoomPosState.Open)
        {
            isOpen = true;
        }

        if (m_RoomDancerRender != null)
        {
            m_RoomDancerRender.gameObject.SetActive(true);
            m_RoomDancerRender.enabled = true;
        }

        if (m_AniOpen.isPlaying)
        {
            m_AniOpen.Stop();
        }

        if (m_AniClose.isPlaying)
        {
            m_AniClose.Stop();
        }

        if (isOpen)
        {
            PlayAnimation(m_AniClose, true, showAni);
        }
        else
        {
            PlayAnimation(m_AniOpen, false, showAni);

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

    public override void ClosePos()
    {
        SetPosState(false);
    }

    /// <summary>
    /// This bool overload is separate from the abstract SetPosState(RoomPosState, bool); it only
    /// toggles the closed-position object.
    /// </summary>
    private void SetPosState(bool state)
    {
        if (m_PosClose != null)
        {
            m_PosClose.SetActive(state);
        }
    }

    void OnAniOpenEnd(AnimationEvent e)
    {
        // Continues a close: after the open clip's event, the close clip plays forward using the
        // saved showAni.
        if (mState == RoomPosState.Close)
        {
            base.PlayAnimation(m_AniClose, false, mShowAni);
        }
    }

    void OnAniCloseEnd(AnimationEvent e)
    {
        // Continues an open: after the close clip's event, the open clip plays backward using the
        // saved showAni.
        if (mState ==RoomPosState.Open)
        {
            PlayAnimation(m_AniOpen, true, mShowAni);
        }
    }
}
