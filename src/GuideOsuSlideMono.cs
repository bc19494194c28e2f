/*
 * Drives one slide bubble. It is set up like the click bubble, with its arrow rotated to the
 * required direction. Once an animation event enables the collider, a press records the start
 * point, and the next drag event with a delta over 20 decides the swipe. A swipe within one
 * direction step of the target plays the burst, tells the owning GuideOsuAnimation to move on and
 * deactivates the bubble after the effects end; any other swipe needs a new press.
 */
using System.Collections;
using PrideLor.Client.Common;
using UnityEngine;


//////////////////////////////////////////////////////////////////////////
/// 引导OSU滑动泡泡
//////////////////////////////////////////////////////////////////////////
public class GuideOsuSlideMono : MonoBehaviour
{
    [SerializeField, SetProperty("点击碰撞")]
    private BoxCollider m_ClickCollider;
    [SerializeField, SetProperty("泡泡背景圈")]
    private TweenScale m_BubbleRing;
    [SerializeField, SetProperty("点击提示")]
    private GameObject m_ClickTips;
    [SerializeField, SetProperty("滑动箭头")]
    private GameObject m_BubbleArrow;
    [SerializeField, SetProperty("爆炸特效")]
    private ParticleSystem m_Particle;
    [SerializeField, SetProperty("PerfectObj")]
    private GameObject m_Perfect;
    [SerializeField, SetProperty("滑动方向")]
    private OUS_DIRECTION m_Direction = OUS_DIRECTION.eOUS_DIRECTION_DOWN;

    private GuideOsuAnimation m_Target;

    /// <summary>
    /// 初始化等待滑动
    /// </summary>
    public void InitSlideBubble(GuideOsuAnimation target)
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

        //旋转规则:从左往右逆时针旋转,第一格0度
        Quaternion qua = m_BubbleArrow.transform.rotation;
        Vector3 vec = Vector3.one;
        // The z angle falls by 45 degrees per enum step from 90; e.g. an underlying value of 2
        // gives 0 degrees.
        vec.z = 90 - 45 * (byte)m_Direction;
        qua.eulerAngles = vec;
        m_BubbleArrow.transform.rotation = qua;
    }

    #region Animation Event

    private void OnShowSlideHand()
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

    //注意：
    //Drag触发需要在有OnPress的情况下,由于对象有碰撞器,因此拖放时滑动泡泡对象就是OnPress对象
    //拖动可以直接取得坐标

    private void OnPress(bool pressed)
    {
        // Runs on both press and release because pressed is not checked; each call rearms the
        // swipe and takes the current touch as its start.
        m_IsPress = true;
        m_PressPosition = UICamera.currentTouch.pos;
    }

    private bool m_IsPress = false;
    private Vector2 m_PressPosition = Vector2.zero;
    //获取屏幕坐标判断
    private void OnDrag(Vector2 delta)
    {
        // The threshold is on this event's delta, not on the distance from the press point; the
        // flag is cleared before the direction check, so each press gets one try.
        if (m_IsPress && delta.magnitude > 20.0f)
        {
            m_IsPress = false;

            //此处获取的是初始点和拖动终点
            OUS_DIRECTION srcDir = COsuStageInfo.CalDirection(m_PressPosition, UICamera.currentTouch.pos, false);

            //判断方向
            if (IsSuc(srcDir, m_Direction))
            {
                //禁用碰撞器
                m_ClickCollider.enabled = false;

                //隐藏其他效果
                foreach (Transform item in gameObject.transform)
                {
                    // Hides every direct child except the particle object before Perfect is shown
                    // again.
                    if(m_Particle!=null && item!=m_Particle.transform)
                    {
                        item.gameObject.SetActive(false);
                    }
                }
                //显示特效
                m_Particle.Play();
                m_Perfect.SetActive(true);

                if (m_Target != null)
                {
                    m_Target.OnSlideBubble();
                }
                StartCoroutine(FinshSlide());
            }
        }
    }

    private IEnumerator FinshSlide()
    {
        //延时
        yield return new WaitForSeconds(0.5f);
        m_Perfect.SetActive(false);

        while (m_Particle.isPlaying)
        {
            yield return null;
        }

        gameObject.SetActive(false);
        yield break;
    }

    private bool IsSuc(OUS_DIRECTION srcDir, OUS_DIRECTION desDir)
    {
        if (desDir == OUS_DIRECTION.eOUS_DIRECTION_DOWN)
        {
            // For these two targets the accepted neighbours are listed explicitly instead of using
            // the ±1 rule below.
            if (srcDir == OUS_DIRECTION.eOUS_DIRECTION_DOWN || srcDir == OUS_DIRECTION.eOUS_DIRECTION_RIGHTUP || srcDir == OUS_DIRECTION.eOUS_DIRECTION_LEFTUP)
            {
                return true;
            }
        }
        else if (desDir == OUS_DIRECTION.eOUS_DIRECTION_LEFTUP)
        {
            if (srcDir == OUS_DIRECTION.eOUS_DIRECTION_DOWN || srcDir == OUS_DIRECTION.eOUS_DIRECTION_LEFTUP || srcDir == OUS_DIRECTION.eOUS_DIRECTION_LEFT)
            {
                return true;
            }
        }
        else
        {
            // Accepts the target or the directions one enum value on either side of it.
            if (srcDir == desDir || srcDir == desDir - 1 || srcDir == desDir + 1)
            {
                return true;
            }
        }
        return false;
    }
}
