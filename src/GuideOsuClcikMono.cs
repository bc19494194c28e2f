/*
 * Drives one click bubble. InitClickBubble puts it in a waiting state with the collider off, and
 * an animation event then enables the collider and the tip. The first press plays the burst, tells
 * the owning GuideOsuAnimation to move on, and deactivates the bubble after the effects end.
 */
using System.Collections;
using UnityEngine;

//////////////////////////////////////////////////////////////////////////
/// 引导OSU点击泡泡
//////////////////////////////////////////////////////////////////////////
public class GuideOsuClcikMono : MonoBehaviour
{
    [SerializeField,SetProperty("点击碰撞")]
    private BoxCollider m_ClickCollider;
    [SerializeField,SetProperty("泡泡背景圈")]
    private TweenScale m_BubbleRing;
    [SerializeField, SetProperty("点击提示")]
    private GameObject m_ClickTips;
    [SerializeField, SetProperty("爆炸特效")]
    private ParticleSystem m_Particle;
    [SerializeField, SetProperty("PerfectObj")]
    private GameObject m_Perfect;

    private GuideOsuAnimation m_Target;

    /// <summary>
    /// 初始化等待点击
    /// </summary>
    public void InitClickBubble(GuideOsuAnimation target)
    {
        m_Target = target;
        //铺满Ring
        m_BubbleRing.Reset();
        //禁用碰撞器
        m_ClickCollider.enabled = false;
        //隐藏提示
        m_ClickTips.SetActive(false);
        //隐藏特效
        m_Particle.Stop();
        m_Perfect.SetActive(false);
    }

    #region Animation Event

    private void OnShowClickHand()
    {
        //启用碰撞器
        m_ClickCollider.enabled = true;
        //显示提示,从碰撞器事件开始显示, 隐藏提示在事件OnPress
        m_ClickTips.SetActive(true);
    }

    #endregion

    //////////////////////////////////////////////////////////////////////////
    /// EventCallBack
    //////////////////////////////////////////////////////////////////////////

    private void OnPress(bool pressed)
    {
        // Only the press-down event counts; release is ignored.
        if (!pressed)
        {
            return;
        }
        //禁用碰撞器,只响应一次
        m_ClickCollider.enabled = false;

        //隐藏其他效果
        foreach (Transform item in gameObject.transform)
        {
            if (m_Particle != null && item != m_Particle.transform)
            {
                item.gameObject.SetActive(false);
            }
        }
        //显示特效
        m_Particle.Play();
        m_Perfect.SetActive(true);

        if (m_Target != null)
        {
            // The next bubble is started at once, while this one plays out its effects.
            m_Target.OnClickBubble();
        }
        StartCoroutine(FinshClick());
    }

    private IEnumerator FinshClick()
    {
        //延时
        yield return new WaitForSeconds(0.5f);
        m_Perfect.SetActive(false);

        // After the fixed 0.5 s for Perfect, waits frame by frame until the particle has stopped.
        while (m_Particle.isPlaying)
        {
            yield return null;
        }

        gameObject.SetActive(false);
        yield break;
    }
}
