/*
 * Steps through a sequence of click bubbles (round 1) or slide bubbles (round 2). Each finished
 * bubble calls back here, the shared index moves on, and the next bubble is activated and
 * initialised. After the last bubble of the round, the main player's show dance is started through
 * GuideOsuMatch.
 */
using UnityEngine;

//////////////////////////////////////////////////////////////////////////
/// 引导OSU动画
//////////////////////////////////////////////////////////////////////////
public class GuideOsuAnimation : MonoBehaviour
{
    [SerializeField, SetProperty("匹配")]
    private GuideOsuMatch m_MatchControl;
    [SerializeField, SetProperty("点击泡泡特效")]
    private GuideOsuClcikMono[] m_ClickBubble;
    [SerializeField, SetProperty("滑动泡泡特效")]
    private GuideOsuSlideMono[] m_SlideBubble;
    private byte m_BubbleIndex;

    public void StartRound(byte round)
    {
        // Any round other than 1 or 2, or an empty array, activates nothing.
        m_BubbleIndex = 0;
        //点击泡泡
        if (round == 1 && m_ClickBubble.Length > 0)
        {
            m_ClickBubble[m_BubbleIndex].gameObject.SetActive(true);
            m_ClickBubble[m_BubbleIndex].InitClickBubble(this);
        }
        //滑动泡泡
        else if (round == 2 && m_SlideBubble.Length > 0)
        {
            m_SlideBubble[m_BubbleIndex].gameObject.SetActive(true);
            m_SlideBubble[m_BubbleIndex].InitSlideBubble(this);
        }
    }

    public void OnClickBubble()
    {
        m_BubbleIndex++;
        // The index is shared by both kinds of bubble; StartRound sets it back to 0.
        if (m_BubbleIndex < m_ClickBubble.Length)
        {
            m_ClickBubble[m_BubbleIndex].gameObject.SetActive(true);
            m_ClickBubble[m_BubbleIndex].InitClickBubble(this);
        }
        else
        {
            m_MatchControl.PlayerShowDance();
        }
    }

    public void OnSlideBubble()
    {
        m_BubbleIndex++;
        if (m_BubbleIndex < m_SlideBubble.Length)
        {
            m_SlideBubble[m_BubbleIndex].gameObject.SetActive(true);
            m_SlideBubble[m_BubbleIndex].InitSlideBubble(this);
        }
        else
        {
            m_MatchControl.PlayerShowDance();
        }
    }
}
