/*
 * Drives one star stage of the dance group activity panel: a star icon, a progress label, a
 * shrinking progress stick with a fire effect, a packet icon and a reward-taken mark. InitStarInfo
 * sets up the entry by comparing its star level with the group's current level in
 * MyDanceGroupData.m_activityInfo, which must be non-null at that point. ResetPower and
 * ShowPacketIcon update the entry later, and CalStickPer sizes the stick from the group's current
 * power. OnOpenPacket either shows the reward window for this level or passes the level to the
 * MyDanceGroupUI_Activity controller.
 */
using UnityEngine;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network.DanceGroup;

public class DanceGroupHanllUI_ActivityPacketItem : MonoBehaviour
{
    #region Interal Data
    [SerializeField]
    UISprite m_IconSprite;
    [SerializeField]
    UISprite m_StarIconSprite;
    [SerializeField]
    UISprite m_StarEffectIconSprite;    
    [SerializeField]
    UILabel m_ProgressLabel;
    [SerializeField]
    UISprite m_StarStickSP;
    [SerializeField]
    Transform m_FireTF;
    [SerializeField]
    GameObject m_FireEffectObj;
    [SerializeField]
    GameObject m_StarActionObj;
    [SerializeField]
    UILabel m_HasGainReward;
    /// <summary>
    /// Progress needed to finish this star, copied from the star info; it is the denominator of
    /// both the label and the stick ratio.
    /// </summary>
    ushort m_nTotalValue;
    ushort m_nStarLevel;
    MyDanceGroupUI_Activity m_Control = null;
    /// <summary>
    /// Stick scale and fire position are captured on the first InitStarInfo, and Vector3.zero means
    /// they are not captured yet. Later calls therefore keep the unshrunk values instead of a scale
    /// that CalStickPer has already reduced.
    /// </summary>
    Vector3 m_nOriginScale = Vector3.zero;
    Vector3 m_fireEffectOriginPos = Vector3.zero;
    #endregion

    #region Interal logic
    void Awake()
    {
       //处理SactAction在隐藏时会被动态初始化出来的问题
        Vector3 ss = m_StarActionObj.transform.localScale;
        ss = PrideLor.Client.Common.CommonFunc.GetRootScale(m_StarActionObj);
        m_StarActionObj.transform.localScale = ss;

        // Both start hidden; InitStarInfo and ShowPacketIcon decide when they appear.
        m_StarActionObj.SetActive(false);
        m_HasGainReward.gameObject.SetActive(false);
    }

    void OnOpenPacket()
    {
        if (m_Control != null)
        {
            if (MyDanceGroupData.m_activityInfo != null)
            {
                // If the packet icon is enabled and the group has not passed this star, the
                // rewards for this level are only previewed in the reward window. In every other
                // case, including a disabled icon, the controller handles opening.
                if (m_IconSprite.enabled == true && MyDanceGroupData.m_activityInfo.m_nStarLevel <= m_nStarLevel)
                {
                    if (MyDanceGroupData.m_activityInfo.m_packetRewardList.ContainsKey(m_nStarLevel))
                    {
                        PrideLor.Client.Logic.Reward.RewardWndParam param = new PrideLor.Client.Logic.Reward.RewardWndParam();
                        param.m_type = PrideLor.Client.Logic.Reward.RewardWndType.DanceGroupActivityReward;
                        param.m_str = string.Empty;
                        param.SetReward(MyDanceGroupData.m_activityInfo.m_packetRewardList[m_nStarLevel]);
                        UIMgr.ShowUISync(PrideLor.Client.Common.UIFlag.ui_reward, param);
                    }
                    else
                    {
                        Debug.LogWarning("Current starLevel reward item list should not be null.");
                    }
                }
                else
                {
                    m_Control.OnOpenPacket(m_nStarLevel);
                }
            }
            else
            {
                Debug.Log("Open Dance Group Activity Packet Error: info is null");
            }
        }
        else
        {
            Debug.LogError("DanceGroupHallActivityPacketItem MyDanceGroupUI_Activity can not be null.");
        }
    }
    #endregion

    #region External Logic

    public void InitStarInfo(DanceGroupActivityStarBaseInfo starInfo, MyDanceGroupUI_Activity control)
    {
        if (starInfo == null)
        {
            Debug.LogError("Init dance hall star info failed.DanceGroupActivityStarBaseInfo  can not be null.");
            return;
        }

        m_Control = control;
        m_nStarLevel = starInfo.m_nStarLevel;
        m_nTotalValue = starInfo.m_nProgressValue;

        if (m_nOriginScale == Vector3.zero)
        {
            m_nOriginScale = m_StarStickSP.cachedTransform.localScale;
            m_fireEffectOriginPos = m_FireEffectObj.transform.localPosition;
        }

        // Level 3, for example, selects the sprite "star03".
        m_StarIconSprite.spriteName = "star0" + m_nStarLevel.ToString();
        m_StarEffectIconSprite.spriteName = "star0" + m_nStarLevel.ToString();
        string total = m_nTotalValue.ToString();
        string power = MyDanceGroupData.m_activityInfo.m_nCurrentPowerValue.ToString();

        // Example with the group at star level 3: levels 1 and 2 show total/total with the star
        // and stick hidden. Level 3 shows current power over total with the fire on, and levels 4
        // and up show 0/total.
        if (starInfo.m_nStarLevel < MyDanceGroupData.m_activityInfo.m_nStarLevel)
        {//低的星星
            m_ProgressLabel.text = total + "/" + total;
            m_FireTF.gameObject.SetActive(false);
            m_StarIconSprite.gameObject.SetActive(false);
            m_StarStickSP.gameObject.SetActive(false);
            CalStickPer(false);
        }
        else if (starInfo.m_nStarLevel == MyDanceGroupData.m_activityInfo.m_nStarLevel)
        {//进行到这个星星的血
            m_ProgressLabel.text = power + "/" + total;
            m_StarIconSprite.gameObject.SetActive(true);
            m_FireTF.gameObject.SetActive(true);
            m_StarStickSP.gameObject.SetActive(true);
            CalStickPer(true);
        }
        else
        {//后面没有被打过的星星
            m_ProgressLabel.text = "0/" + total;
            m_StarIconSprite.gameObject.SetActive(true);
            m_FireTF.gameObject.SetActive(false);
            m_StarStickSP.gameObject.SetActive(true);
            CalStickPer(false);
            
        }
      
        m_HasGainReward.gameObject.SetActive(false);
        // The reward mark is reset first, then shown only if this level appears in the list of
        // opened packets.
        for (int i = 0, icount = MyDanceGroupData.m_activityInfo.m_openPacketList.Count; i < icount; ++i)
        {
            if (MyDanceGroupData.m_activityInfo.m_openPacketList[i] == m_nStarLevel)
            {
                m_HasGainReward.gameObject.SetActive(true);
                break;
            }
        }

        ShowStarObject(false);
       
    }

    /// <summary>
    /// The label uses the argument, but CalStickPer reads
    /// MyDanceGroupData.m_activityInfo.m_nCurrentPowerValue, so that value has to be current before
    /// this call.
    /// </summary>
    public void ResetPower(uint nPowerValue)
    {
        m_ProgressLabel.text = nPowerValue.ToString()  + "/" + m_nTotalValue.ToString();

        if (m_StarStickSP.gameObject.activeSelf && m_FireTF.gameObject.activeSelf == false)
        {
            m_FireTF.gameObject.SetActive(true);
        }
        
        CalStickPer(true);
    }

    public void ShowPacketIcon()
    {
        m_StarIconSprite.gameObject.SetActive(false);
        m_IconSprite.gameObject.SetActive(true);
        m_FireTF.gameObject.SetActive(false);
        m_StarStickSP.gameObject.SetActive(false);
        m_StarActionObj.gameObject.SetActive(true);
        // This sets the label to total/total. Because the stick was just hidden, CalStickPer takes
        // its reset branch and restores the original scale and fire position.
        ResetPower(m_nTotalValue);
    }

    public void OpenPacket()
    {
        m_HasGainReward.gameObject.SetActive(true);
    }

    /// <summary>
    /// The stick shrinks only when it is active and bEnable is set; any other call restores the
    /// captured scale and fire position.
    /// </summary>
    public void CalStickPer(bool bEnable)
    {
        if (m_StarStickSP.gameObject.activeSelf && bEnable)
        {
            float bigOne = MyDanceGroupData.m_activityInfo.m_nCurrentPowerValue * 1.0F;
            float small = m_nTotalValue * 1.0F;

            // Fraction still left: a current power of 30 out of a total of 120 gives per = 0.75,
            // so an origin y scale of 100 becomes 75.
            float per = 1 - bigOne / small;
            Vector3 ss = new Vector3(m_nOriginScale.x, m_nOriginScale.y, m_nOriginScale.z);
            ss.y = ss.y * per;
            m_StarStickSP.transform.localScale = ss;

            Vector3 pos = m_fireEffectOriginPos;
            // Moves the fire toward the stick's top: with the numbers above, its y rises by 100 -
            // 75 * 1.1 = 17.5 from the original position.
            pos.y = pos.y + m_nOriginScale.y - ss.y * 1.1f;
            m_FireEffectObj.transform.localPosition = pos;
        }
        else
        {
            m_StarStickSP.cachedTransform.localScale = m_nOriginScale;
            m_FireEffectObj.transform.localPosition = m_fireEffectOriginPos;
        }
    }

    public void ShowStarObject(bool isActive)
    {
        m_StarActionObj.SetActive(isActive);
    }


    #endregion
}
