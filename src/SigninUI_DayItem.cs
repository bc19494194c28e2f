/*
 * Renders one day cell of the sign-in grid and sends its click back to
 * SigninUI_Control.RequestSign with the cell's index. InitItem stores the param and the control,
 * fills the duration label, sets the tags from the param's state and may attach a guide arrow.
 * UpdateTags can later be called on its own with a new state. Every tag update starts from
 * InitAllTags, so each call fully decides which markers are visible.
 */
using UnityEngine;

using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.SignIn;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Guide;

public class SigninUI_DayItem : DragpanelItem
{
    /// <summary>
    /// Stays -1 until InitItem assigns the position in SigninData.m_SigninParamList. RequestSign
    /// uses it as that list's index.
    /// </summary>
    private int m_DayItemIndex = -1;
    [SerializeField]
    private UILabel m_lblValidTime;

    [SerializeField]
    private GameObject m_ItemIcon;
    [SerializeField]
    private GameObject m_Signed;
    [SerializeField]
    private GameObject m_Signin;
    [SerializeField]
    private GameObject m_VIPDouble;
    [SerializeField]
    private GameObject m_VIPForever;

    [SerializeField]
    private Transform m_NewGuideDock;
    [SerializeField]
    private Transform m_NewGuideDockTL;
    [SerializeField]
    private Transform m_NewGuideDockBR;


    //class releated
    private SigninUI_Control m_SigninUIControl;
    private SigninParam m_SigninAward;

    /// <summary>
    /// m_SigninState and m_AwardType are copied only in InitItem. UpdateTags takes its state as an
    /// argument and leaves m_SigninState unchanged, so the guide-arrow check keeps the state from
    /// initialisation.
    /// </summary>
    private SigninState m_SigninState = SigninState.None;
    private SigninRewardType m_AwardType = SigninRewardType.None;
    /// <summary>
    /// Mirrors m_Signin's active flag. InitAllTags resets both the object and this flag, so the
    /// setter's change check stays in step.
    /// </summary>
    private bool m_IsShowSigninEffect = false;

    #region Properties

    /// <summary>
    /// Write-only. It toggles m_Signin only when the new value differs from the cached flag.
    /// </summary>
    public bool IsShowSigninEffect
    {
        set
        {
            if (value != this.m_IsShowSigninEffect)
            {
                m_Signin.SetActive(value);
                this.m_IsShowSigninEffect = value;
            }
        }
    }
    #endregion


    /// <summary>
    /// Initialize the item.
    /// </summary>
    /// <param name="id"></param>
    /// <param name="award"></param>
    /// <param name="control"></param>
    public void InitItem(int id, SigninParam award, SigninUI_Control control)
    {
        this.m_SigninUIControl = control;

        this.m_DayItemIndex = id;
        this.m_SigninAward = award;
        // With a null award, state and type keep their previous values, which are None on a fresh
        // cell. UpdateTags then logs a state error and UpdateLabels logs the missing award.
        if (m_SigninAward != null)
        {
            this.m_SigninState = award.m_SigninState;
            this.m_AwardType = award.m_RewardType;
        }
        this.UpdateLabels();

        this.UpdateTags(m_SigninState);


        // Called last so that the arrow check sees the state just stored.
        ShowNewGuideArrow();
    }

    /// <summary>
    /// Update tags .
    /// </summary>
    /// <param name="state"></param>
    public void UpdateTags(SigninState state)
    {
        // Resetting first lets each state turn on only what it needs. CanSign shows the sign
        // marker; the two signed states hide the icon and duration label and show the signed
        // marker; NotYet keeps the defaults.
        InitAllTags();
        switch (state)
        {
            case SigninState.CanSign:
                m_Signin.SetActive(true);
                // InitAllTags cleared the cached flag, so this setter call passes its change check
                // and records true.
                IsShowSigninEffect = true;
                break;
            case SigninState.FullSign:
            case SigninState.PartSign:
                m_ItemIcon.SetActive(false);
                m_lblValidTime.gameObject.SetActive(false);
                m_Signed.SetActive(true);
                break;
            case SigninState.NotYet:
                break;
            default:
                Debug.LogError("ID:" + this.m_DayItemIndex + ",Signin state error , please check the state:" + state.ToString());
                break;
        }


        // VIP tags appear only on unsigned days with a VIP level above 0. Cloth gets the forever
        // tag, None and Error only log, and any other type gets the double tag.
        if (state != SigninState.FullSign && state != SigninState.PartSign)
        {
            if (m_SigninAward != null)
            {
                uint vip = m_SigninAward.m_nVipLevel;

                if (vip > 0)
                {
                    if (m_AwardType == SigninRewardType.Cloth)
                    {
                        m_VIPForever.SetActive(true);

                        // The VIP level fills the tip's second slot, and the first slot is an
                        // empty string, as in the other tip calls.
                        UILabel lblVIP = m_VIPForever.gameObject.GetComponentInChildren<UILabel>();
                        if (lblVIP != null)
                        {
                            lblVIP.text = SystemTips.GetTipsContent(
                                "Signin_VIPForever",
                                new string[] { string.Empty, vip.ToString() });
                        }
                    }
                    else if (m_AwardType == SigninRewardType.None)
                    {
                        //A award have nothing , donot show Tags.
                        Debug.LogError("Sign Item id; " + this.m_DayItemIndex + ", None thing reward");
                    }
                    else if (m_AwardType == SigninRewardType.Error)
                    {
                        Debug.LogError("Sign Item id; " + this.m_DayItemIndex + ", More than one kind of reward");
                    }
                    else
                    {
                        m_VIPDouble.SetActive(true);

                        UILabel lblVIP = m_VIPDouble.gameObject.GetComponentInChildren<UILabel>();
                        if (lblVIP != null)
                        {
                            lblVIP.text = SystemTips.GetTipsContent(
                                "Signin_VIPDouble",
                                new string[] { string.Empty, vip.ToString() });
                        }
                    }
                }
            }
        }
    }


    #region private
    /// <summary>
    /// Sets the baseline for every state: icon and duration label shown, sign and signed markers
    /// and both VIP tags hidden.
    /// </summary>
    private void InitAllTags()
    {
        this.m_ItemIcon.SetActive(true);
        this.m_lblValidTime.gameObject.SetActive(true);
        this.m_Signed.SetActive(false);
        this.m_Signin.SetActive(false);
        this.m_IsShowSigninEffect = false;

        this.m_VIPDouble.SetActive(false);
        this.m_VIPForever.SetActive(false);

    }


    /// <summary>
    /// Only cloth writes the duration text, and None or Error clear it. For prop, money and bind
    /// coin the label keeps whatever text it already had.
    /// </summary>
    private void UpdateLabels()
    {
        if (m_SigninAward != null)
        {
            SigninRewardType type = m_SigninAward.m_RewardType;
            if (type == SigninRewardType.Cloth)
            {
                RewardItemElem item = m_SigninAward.m_Item;
                if (item != null)
                {
                    m_lblValidTime.text = GetRewardValidString(item);
                }
                else
                {
                    Debug.LogError("Cloth item is null, please check id" + this.m_DayItemIndex);
                }
            }
            else if (type == SigninRewardType.None ||
                     type == SigninRewardType.Error)
            {
                m_lblValidTime.text = string.Empty;
            }
        }
        else
        {
            Debug.LogError("Award not find, please check id" + this.m_DayItemIndex);
        }
    }

    /// <summary>
    /// Shows only the largest non-zero unit of the GameTime built from m_nMatune. For example, zero
    /// days and 5 hours gives 5 plus the hour label, and all-zero units fall through to seconds. -1
    /// gives the permanent label, and other negatives give an empty string.
    /// </summary>
    private string GetRewardValidString(RewardItemElem item)
    {
        string ret = string.Empty;
        if (item != null)
        {
            int mt = item.m_nMatune;
            if (mt >= 0)
            {
                GameTime time = new GameTime(mt);
                if (time.Day > 0)
                {
                    ret = time.Day.ToString() + SystemTips.GetTipsContent("ItemBag_Day");
                }
                else if (time.Hour > 0)
                {
                    ret = time.Hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
                }
                else if (time.Minute > 0)
                {
                    ret = time.Minute.ToString() + SystemTips.GetTipsContent("ItemBag_Minute");
                }
                else
                {
                    ret = time.Second.ToString() + SystemTips.GetTipsContent("ItemBag_Second");
                }
            }
            else if (mt == -1)
            {
                ret = SystemTips.GetTipsContent("ItemBag_Forever");
            }
        }
        else
        {
            ret = string.Empty;
        }

        return ret;
    }

    #endregion

    #region UIMessage
    /// <summary>
    /// The control decides from SigninData whether to send a sign request or show a tip.
    /// </summary>
    private void OnClickDay()
    {
        if (m_SigninUIControl != null)
        {
            m_SigninUIControl.RequestSign(this.m_DayItemIndex);
        }
        else
        {
            Debug.LogError("Signin UI Control is null, please check id");
        }
    }

    /// <summary>
    /// Points a left arrow at this cell while the guide quest state is below 4, the step is
    /// GuideGetWelfare and the day was signable at InitItem. Blocking mode needs the control's
    /// camera, so no arrow is attached when the control is null.
    /// </summary>
    private void ShowNewGuideArrow()
    {
        if (NewGuideData.m_GuideQuestState < 4 && NeedShowGuide() && m_SigninState == SigninState.CanSign)
        {
            if (NewGuideData.m_GuideBlocking)
            {
                if (m_SigninUIControl != null)
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideDock, GuideArrowDir.Left, m_SigninUIControl.MainCamera, m_NewGuideDockTL, m_NewGuideDockBR);
            }
            else
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideDock, GuideArrowDir.Left);
            }
        }
    }

    /// <summary>
    /// Detaches the arrow under the same quest and step check, without looking at the sign state.
    /// </summary>
    private void HideNewGuideArrow()
    {
        if (NewGuideData.m_GuideQuestState < 4 && NeedShowGuide())
        {
            DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
        }
    }

    private bool NeedShowGuide()
    {
        return NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideGetWelfare;
    }
    #endregion
}
