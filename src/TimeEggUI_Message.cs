/*
 * Shows the message attached to an opened time egg with a typewriter effect, then hands over to
 * the reward window. OnShowWnd resets the flags and starts the effect when a parameter is present.
 * Update waits until the effect component is gone, counts down two seconds and then calls
 * EndWritter. The skip button removes the effect and calls EndWritter at once.
 */
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Common;

public class TimeEggUI_Message : UIWnd 
{
    [UnityEngine.SerializeField]
    private UILabel m_LabelMessage;
    [UnityEngine.SerializeField]
    private TypewriterEffect m_WriterEffect;

    private AmusementActionParam_OpenTimeEgg m_Param;
    private bool m_bStartWriter = false;
    private bool m_bEndWriter = false;
    private int m_charsPerSecond = 10;
    private float m_DelayTime = 2;

    public override void OnShowWnd(WndData wndData)
    {
        m_bEndWriter = false;
        m_bStartWriter = false;
        m_DelayTime = 2; 
        // A missing or differently typed ExData gives null; the writer is then never started, so
        // the window stays until it is skipped.
        m_Param = wndData.ExData as AmusementActionParam_OpenTimeEgg;
        if (m_WriterEffect == null)
        {
            // The effect is created only when none is attached and is reused on later shows.
            m_WriterEffect = m_LabelMessage.gameObject.AddComponent<TypewriterEffect>();
            m_WriterEffect.m_WriteType = TypewriterEffect.WriteType.Line;
            m_WriterEffect.charsPerSecond = m_charsPerSecond;
        }
        if (m_Param != null)
        {
            m_LabelMessage.text = m_Param.m_strWords;
            m_WriterEffect.enabled = true;
            m_bStartWriter = true;
        }
        base.OnShowWnd(wndData);
    }

    private void Update()
    {
        if (m_bStartWriter)
        {
            // A destroyed Unity component also compares equal to null, so this branch fires once
            // the effect has been removed.
            if (m_WriterEffect == null)
            {
                //关闭打字控件
                m_bStartWriter = false;
                m_bEndWriter = true;
                m_DelayTime = 2;
            }
        }

        if (m_bEndWriter)
        {
            // Counts frame time: starting from 2 at 60 frames per second, EndWritter runs after
            // about 120 frames.
            m_DelayTime -= UnityEngine.Time.deltaTime;
            if (m_DelayTime <= 0)
            {
                EndWritter();
                m_bEndWriter = false;
            }
        }
    }

    private void EndWritter()
    {
        UIMgr.HideUI(UIID);
        //变为飘字界面
        TimeEggRewardWndParam param = new TimeEggRewardWndParam();
        if (m_Param != null)
        {
            param.m_type = (OpenEggType)m_Param.m_bOpenType;
            param.m_str = m_Param.m_strPartnerName;
            // Fixed and extra money are summed; fixed rewards then extra rewards go into one list,
            // and gift rewards go into the separate extra list.
            param.m_money = m_Param.m_nExtraMoneyReward + m_Param.m_nFixedMoneyReward;
            param.m_CoupleId = m_Param.m_nPartnerID;
            for (int i = 0; i < m_Param.m_listFixedReward.Count; i++)
            {
                param.m_rewards.Add(m_Param.m_listFixedReward[i]);
            }
            for (int i = 0; i < m_Param.m_listExtraReward.Count; i++)
            {
                param.m_rewards.Add(m_Param.m_listExtraReward[i]);
            }
            for (int i = 0; i < m_Param.m_listGiftReward.Count; i++)
            {
                param.m_extraRewards.Add(m_Param.m_listGiftReward[i]);
            }
        }
        UIMgr.ShowUISync(UIFlag.ui_timeeggreward, param);
    }

    private void OnClickBtnSkip()
    {
        //跳过文字
        if (m_WriterEffect != null)
        {
            UnityEngine.Object.Destroy(m_WriterEffect);
        }
        // Clearing both flags stops Update from calling EndWritter a second time.
        m_WriterEffect = null;
        m_bStartWriter = false;
        m_bEndWriter = false;
        EndWritter();
    }
}
