/*
 * Renders one zone entry of the lantern section list and sends the zone request when it is
 * clicked. InitSectionItem fills it from a LanternInstanceZoneBriefInfo. In main-plot mode that is
 * only the name and the activation tint. Otherwise it is an asynchronously loaded title picture
 * plus a state shown as a sprite or as remaining-time text. ClearSectionItem releases the texture
 * named in m_strIconName, so the name is kept only while a load is pending or has succeeded.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Data.Tips;

public class LanternSectionItem : MonoBehaviour
{
    [SerializeField]
    private Color m_ColorTitleWord = Color.white;    
    [SerializeField]
    private UILabel m_LabelSectionTitle;
    [SerializeField]
    private UILabel m_LabelSectionState;
    [SerializeField]
    private UISprite m_SpriteSectionBack;
    [SerializeField]
    private UITexture m_SpriteSectionTitle;
    [SerializeField]
    private GameObject m_LoadingTexture;
    [SerializeField]
    private UISprite m_SpriteSectionState;
    [SerializeField]
    private UIImageButton m_BtnSection;

    /// <summary>
    /// Copied from the brief info at init; OnClickSectionItem uses them to pick the request to
    /// send.
    /// </summary>
    private byte m_nSectionIndex;
    private bool m_bSectionActived;
    private bool m_bSectionStory;
    private string m_strIconName = string.Empty;

    /// <summary>
    /// Clears the name before releasing, so a repeated call does nothing.
    /// </summary>
    public void ClearSectionItem()
    {
        if (!string.IsNullOrEmpty(m_strIconName))
        {
            string picName = m_strIconName;
            m_strIconName = string.Empty;
            IconLoader.ReleaseTexture(picName, new Callback<string>(LoadIconFinish));
        }
    }

    /// <summary>
    /// Async load callback. On success the picture replaces the background and the title text. On a
    /// missing texture the name is dropped so that ClearSectionItem will not release it. The
    /// loading indicator is hidden either way.
    /// </summary>
    private void LoadIconFinish(string strIcon)
    {
        Texture texture = IconLoader.GetTexture(strIcon);
        if (texture != null)
        {
            m_SpriteSectionTitle.mainTexture = texture;
            m_SpriteSectionTitle.gameObject.SetActive(true);
            m_SpriteSectionBack.alpha = 0.0f;
            m_LabelSectionTitle.text = " ";
        }
        else
        {
            m_strIconName = string.Empty;
            m_SpriteSectionTitle.gameObject.SetActive(false);
            Debug.LogError("LanternSectionItem LoadIconFinish, There is no Icon : " + strIcon);
        }

        m_LoadingTexture.SetActive(false);
    }

    /// <summary>
    /// A null info logs a message and leaves the item showing its previous content.
    /// </summary>
    public void InitSectionItem(LanternInstanceZoneBriefInfo info, bool isMainPlot)
    {
        if (info == null)
        {
            Debug.Log("Init Section Item Error: info is null");
            return;
        }
        m_nSectionIndex = info.m_ZoneIndex;
        m_bSectionActived = info.m_HasActivated;
        m_bSectionStory = info.m_HasStory;
        m_SpriteSectionBack.alpha = 1.0f;
        m_LabelSectionTitle.text = info.m_ZoneName;
        m_LabelSectionState.text = " ";

        if (isMainPlot)
        {
            if (info.m_HasActivated)
            {
                m_BtnSection.isEnabled = true;
                m_SpriteSectionBack.color = Color.white;
                m_SpriteSectionBack.alpha = 1.0f;
                m_LabelSectionTitle.color = m_ColorTitleWord;
            }
            else
            {
                m_BtnSection.isEnabled = false;
                m_SpriteSectionBack.color = Color.black;
                // Locked zones get a black background at about a quarter opacity and a grey title.
                m_SpriteSectionBack.alpha = 64.0f / 255.0f;
                m_LabelSectionTitle.color = Color.gray;
            }
            m_SpriteSectionTitle.gameObject.SetActive(false);
            m_SpriteSectionState.gameObject.SetActive(false);
            m_LoadingTexture.SetActive(false);
        }
        else
        {
            m_strIconName = info.m_ZonePicName;
            if (!string.IsNullOrEmpty(m_strIconName))
            {
                m_SpriteSectionTitle.gameObject.SetActive(true);
                m_LoadingTexture.SetActive(true);
                IconLoader.LoadTextureAsync(m_strIconName, new Callback<string>(LoadIconFinish));
            }
            else
            {
                m_SpriteSectionTitle.gameObject.SetActive(false);
                m_LoadingTexture.SetActive(false);
            }

            // States 0 and 2 lock the entry, each with its own sprite. State 1 unlocks it and
            // shows the remaining time when there is any.
            if (info.m_ZoneState == 0)
            {
                m_BtnSection.isEnabled = false;
                m_SpriteSectionState.gameObject.SetActive(true);
                m_SpriteSectionState.spriteName = "lamp_bt";
            }
            else if (info.m_ZoneState == 1)
            {
                m_BtnSection.isEnabled = true;
                m_SpriteSectionState.gameObject.SetActive(false);
                string cdStr = GetRemainderTimeStr(info.m_ZoneRemindTime);
                if (!string.IsNullOrEmpty(cdStr))
                {
                    m_LabelSectionState.text = SystemTips.GetTipsContent("Lantern_SectionInProgress", new string[] { string.Empty, cdStr });
                }
                else
                {
                    m_LabelSectionState.text = " ";
                }
            }
            else if (info.m_ZoneState == 2)
            {
                m_BtnSection.isEnabled = false;
                m_SpriteSectionState.gameObject.SetActive(true);
                m_SpriteSectionState.spriteName = "lamp_bt1";
            }
        }
    }

    /// <summary>
    /// Formats the time using the largest non-zero unit of days or hours, so 2 days 5 hours gives
    /// only the day count 2. Time under an hour that has minutes shows as 1 hour, so 40 minutes
    /// gives 1 plus the hour word. Zero, negative or seconds-only input gives an empty string,
    /// which the caller turns into a blank label.
    /// </summary>
    private string GetRemainderTimeStr(float times)
    {
        string strCDTime = string.Empty;
        if (times > 0.0f)
        {
            GameTime cardTime = new GameTime(times);
            if (cardTime.Day > 0)
            {
                strCDTime = cardTime.Day.ToString() + SystemTips.GetTipsContent("ItemBag_Day");
            }
            else if (cardTime.Hour > 0)
            {
                strCDTime = cardTime.Hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
            }
            else if(cardTime.Minute > 0)
            {
                cardTime.Hour = 1;
                strCDTime = cardTime.Hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
            }
        }
        return strCDTime;
    }

    /// <summary>
    /// Records the zone as chosen in LanternData before anything else, even for a closed zone. An
    /// open zone requests its story when it has one, else the zone info, and then waits for either
    /// the success reply or the failure reply.
    /// </summary>
    private void OnClickSectionItem()
    {
        LanternData.m_ChoosedZone = m_nSectionIndex;

        if (m_bSectionActived)
        {
            if (m_bSectionStory)
            {
                NetworkMgr.SendMsg(new GameMsg_C2S_RequestLanternStory()
                {
                    m_StoryType = (int)LanternStroyType.ZoneEnter,
                    m_IsMainStage = LanternData.m_IsChooseMainPlot,
                    m_ZoneID = m_nSectionIndex,
                });
                MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_RequestLanternStoryRes, GameMsgType.MSG_S2C_RequestLanternStoryFail });
            }
            else
            {
                NetworkMgr.SendMsg(new GameMsg_C2S_RequestInstanceZoneInfo()
                {
                    m_IsMainStage = LanternData.m_IsChooseMainPlot,
                    m_ZoneIndex = m_nSectionIndex,
                });
                MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_SendInstanceZoneInfo, GameMsgType.MSG_S2C_SendInstanceZoneInfoFail });
            }
        }
        else
        {
            string strTips = SystemTips.GetTipsContent("LanternZone_NotOpen");
            TipsBoxMgr.ShowOKTipsBox(strTips, null);
        }
    }
}
