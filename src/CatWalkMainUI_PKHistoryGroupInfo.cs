/*
 * Fills one side of a history entry with a dance group's leader head icon, group name, leader
 * name, badge texture and score, or with dashes when the group ID is 0. The badge texture loads
 * asynchronously. SetIcon shows a loading marker and records the icon name. DownLoadIconFinish
 * applies the texture and hides the marker. ReleaseHistoryGroupInfo gives the same name and
 * callback back to IconLoader.
 */
using UnityEngine;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Loader;
using PrideLor.Client.Data.GeneEffect;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Common;

public class CatWalkMainUI_PKHistoryGroupInfo : MonoBehaviour
{
    [SerializeField]
    HeadIconTexture m_LeaderHeadIcon;
    [SerializeField]
    UILabel m_txtGroupName;
    [SerializeField]
    UILabel m_txtLeaderName;
    [SerializeField]
    UITexture m_picGroupIcon;
    [SerializeField]
    UILabel m_txtScore;
    [SerializeField]
    GameObject m_LoadingTexture;

    string m_strGroupIcon;

    public void InitHistoryGroupInfo(PrideLor.Client.Network.CatWalk.CatWalkHistoryGroupInfo groupInfo)
    {
        // Releasing first drops the previous badge request and head icon, so a reused item does
        // not keep the old group's resources or get its late callback.
        ReleaseHistoryGroupInfo();

        if (groupInfo.m_nDanceGroupID == 0)
        {
            m_txtGroupName.text = "--";
            m_txtLeaderName.text = "--";
            m_txtScore.text = "--";
        }
        else
        {
            m_LeaderHeadIcon.InitHeadIcon(groupInfo.m_nLeaderID, groupInfo.m_isBoy);
            m_txtGroupName.text = groupInfo.m_strGroupName;
            m_txtLeaderName.text = groupInfo.m_strLeaderName;
            CTuanhuiBadgeInfo badgeInfo = EffectInfoMgr.GetTuanhuiBadgeInfoById(groupInfo.m_nBadge);
            // A badge ID with no table data starts no load and leaves the loading marker as it
            // was.
            if (badgeInfo != null)
            {
                SetIcon(badgeInfo.m_spriteName);
            }
            m_txtScore.text = groupInfo.m_nScore.ToString();
        }
    }

    void SetIcon(string strIcon)
    {
        EnableLoadingTexture(true);
        m_strGroupIcon = strIcon;
        IconLoader.LoadTextureAsync(strIcon, DownLoadIconFinish);
    }

    void DownLoadIconFinish(string strIcon)
    {
        Texture texIcon = IconLoader.GetTexture(strIcon);
        if (texIcon != null)
        {
            m_picGroupIcon.mainTexture = texIcon;
        }
        else
        {
            Debug.LogError("MyDanceGroupUI_ChangeTuanhuiItem DownLoadIconFinish,there is no icon: " + strIcon);
        }
        // This runs after both branches, so a failed load also hides the marker.
        EnableLoadingTexture(false);
    }

    void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    public void ReleaseHistoryGroupInfo()
    {
        if(!string.IsNullOrEmpty(m_strGroupIcon))
        {
            IconLoader.ReleaseTexture(m_strGroupIcon, DownLoadIconFinish);
            m_strGroupIcon = null;
        }
        m_LeaderHeadIcon.ReleaseHeadIcon();
    }
}
