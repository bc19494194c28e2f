/*
 * Plays one of two preset swing clips on an Animation component and restores the affected object's
 * local position and rotation around each play, alongside a separately shown or hidden tip label.
 * Awake records the clip name and the object's starting pose once. PlaySwingAni and StopSwingAni
 * both snap the object back to that pose, so each swing starts from and ends at the same place.
 */
using UnityEngine;

/// <summary>
/// 摇晃的动画控制
/// </summary>
public class SwingAnimation_Control : MonoBehaviour
{
    enum SwingAnimationType : byte
    {
        SwingLeft,  //往左边摆动的动画
        SwingRight, //往右边摆动的动画
    }
    
    /// <summary>
    /// Read only when the clip name is set; changing it after a successful init has no effect,
    /// since PlaySwingAni re-inits only when the name is empty.
    /// </summary>
    [SerializeField]
    SwingAnimationType m_SwingType = SwingAnimationType.SwingLeft;

    [SerializeField]
    GameObject m_AffectObject = null;
    [SerializeField]
    Animation m_SwingAnimation= null;

    [SerializeField]
    GameObject m_TipNumObject = null;
    [SerializeField]
    UILabel m_TipNumLabel = null;

    //当前动画的名字
    string mCurAniClipName = string.Empty;
    //动画影响对象的原始位置信息
    Vector3 mOriAffectPos = Vector3.zero;
    //动画影响对象的原始旋转信息
    Quaternion mOriAffectRot = Quaternion.identity;


    void Awake()
    {
        //设置动画信息.
        InitAnimationInfo();
    }


    #region 功能接口
    /// <summary>
    /// 播放摇摆动画
    /// </summary>
    public void PlaySwingAni()
    {
        // The reset runs before the isPlaying check, so calling this mid-swing snaps the object
        // back while the clip keeps playing.
        ResetAffect();
        if (m_SwingAnimation && !m_SwingAnimation.isPlaying)
        {
            // An empty name means init did not finish earlier; retrying here also re-captures the
            // object's current pose as the original.
            if (string.IsNullOrEmpty(mCurAniClipName))
            {
                InitAnimationInfo();
            }
            m_SwingAnimation.Play(mCurAniClipName);
        }
    }

    /// <summary>
    /// 播放停止动画
    /// </summary>
    public void StopSwingAni()
    {
        if (m_SwingAnimation)
        {
            // The pose is reset after stopping so the object does not stay frozen at a mid-swing
            // pose.
            m_SwingAnimation.Stop();
        }
        ResetAffect();
    }

    /// <summary>
    /// 展示提示tip
    /// </summary>
    /// <param name="tip"></param>
    public void ShowTipLabel(string tip)
    {
        // Both references are required; if either is missing the call silently does nothing.
        if (m_TipNumObject != null && m_TipNumLabel != null)
        {
            m_TipNumObject.SetActive(true);
            m_TipNumLabel.text = tip;
        }
    }

    /// <summary>
    /// 隐藏提示tip
    /// </summary>
    public void HideTipLabel()
    {
        if (m_TipNumObject != null && m_TipNumLabel != null)
        {
            m_TipNumObject.SetActive(false);
            m_TipNumLabel.text = string.Empty;
        }
    }

    #endregion


    #region 私有接口
    /// <summary>
    /// 重置
    /// </summary>
    void ResetAffect()
    {
        if (m_AffectObject != null)
        {
            m_AffectObject.transform.localRotation = mOriAffectRot;
            m_AffectObject.transform.localPosition = mOriAffectPos;
        }
    }

    /// <summary>
    /// 初始化动画片断名字，如果改动了panel的结构，则需要改动这里.
    /// </summary>
    void InitAnimationInfo()
    {

        if (m_SwingAnimation && m_AffectObject != null)
        {
            // Any value other than SwingRight falls through to the SwingLeft clip.
            switch (m_SwingType)
            {
                case SwingAnimationType.SwingLeft:
                default:
                    mCurAniClipName = "a_fulidonghua";
                    break;
                case SwingAnimationType.SwingRight:
                    mCurAniClipName = "a_huodongdonghua";
                    break;
            }
            mOriAffectPos = m_AffectObject.transform.localPosition;
            mOriAffectRot = m_AffectObject.transform.localRotation;
        }
        else
        {
            Debug.LogError("SwingAnimation_Control init data error, Animation can not be null.");
        }
    }
    #endregion
}
