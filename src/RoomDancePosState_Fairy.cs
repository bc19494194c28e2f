/*
 * Switches a dance position between open and closed using a single clip, played backward to open
 * and forward to close. Init must run first: it registers OnAniEnd on that clip, and OnAniEnd
 * shows the closed-position object and hides the dancer renderer's object. SetPosState first shows
 * the dancer, stops any running playback, then plays the clip in the chosen direction. With
 * showAni false the clip jumps to its end, and when closing the dancer is also hidden at once.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using UnityEngine;

public class RoomDancePosState_Fairy : RoomDancePosStateBase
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

        if (isOpen)
        {
            if (m_PosClose != null)
            {
                // Since isOpen is true here, this hides the closed-position object before opening.
                m_PosClose.SetActive(!isOpen);
            }

            if (m_OpenAni.isPlaying)
            {
                m_OpenAni.Stop();
            }

            // Opening plays the clip backward toward its first frame, so the first frame is the
            // open pose and the last frame is the closed pose.
            PlayAnimation(m_OpenAni, true, showAni);
        }
        else
        {
            if (m_OpenAni.isPlaying)
            {
                m_OpenAni.Stop();
            }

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
    /// Hides only the closed-position object; the dancer renderer and the animation are left as
    /// they are.
    /// </summary>
    public override void ClosePos()
    {
        if (m_PosClose != null)
        {
            m_PosClose.SetActive(false);
        }
    }
}
