/*
 * Fills one row of the catwalk ranking for one dance group. The row shows the leader and member
 * head icons, the names, the member count, the win counts and the rank, and uses the "self"
 * background sprites when the row is the player's own group. The group badge is loaded
 * asynchronously, with a loading indicator shown until the load callback runs. ReleaseRankItem
 * frees the head icons and the badge texture and hides the member icons, so a row can be filled
 * again.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.GeneEffect;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Login;
using PrideLor.Client.Network.CatWalk;

/// <summary>
/// 猫步排行-条目功能控制
/// </summary>
public class CatWalkMainUI_RankItem : MonoBehaviour
{
    #region Member

    // 队长形象
    [SerializeField]
    private HeadIconTexture m_LeaderHeadIcon;

    // 队员形象
    [SerializeField]
    private HeadIconTexture[] m_arrMemberHeadIcon;

    // 团徽
    [SerializeField]
    private UITexture m_picGroupIcon;

    // 加载中
    [SerializeField]
    private GameObject m_LoadingTexture;
    // 团名
    [SerializeField]
    private UILabel m_txtDanceGroupName;

    // 队长
    [SerializeField]
    private UILabel m_txtTitleName;

    [SerializeField]
    private UILabel m_txtTitleJob;

    // 成员数 [0]X[1]
    [SerializeField]
    private UILabel m_txtMemberCount;

    // 连胜
    [SerializeField]
    private UILabel m_txtComboCount;

    // 总胜利
    [SerializeField]
    private UILabel m_txtAllCount;

    // 排名数值
    [SerializeField]
    private UISprite m_picRank;

    [SerializeField]
    private UILabel m_txtRank;

    // 背景组
    [SerializeField]
    private UISprite m_picbgTop;

    [SerializeField]
    private UISprite m_picbgBG;

    [SerializeField]
    private UISprite m_picbgMember;

    [SerializeField]
    private UISprite m_picbgRank;

    /// <summary>
    /// The "Other" sprite names are used for other groups' rows and the "Self" names for the
    /// player's own group; SwitchBackGround picks between the two sets.
    /// </summary>
    [SerializeField]
    private string m_strbgTopOther;

    [SerializeField]
    private string m_strbgBGOther;

    [SerializeField]
    private string m_strbgMemberOther;

    [SerializeField]
    private string m_strbgRankOther;

    [SerializeField]
    private string m_strbgTopSelf;

    [SerializeField]
    private string m_strbgBGSelf;

    [SerializeField]
    private string m_strbgMemberSelf;

    [SerializeField]
    private string m_strbgRankSelf;

    /// <summary>
    /// Name of the badge texture last requested, kept so ReleaseRankItem can release it; set back
    /// to null once released.
    /// </summary>
    private string m_strGroupIcon;

    #endregion

    #region Event

    void Start()
    {
        // Rows start with the other-group background until InitRankItem decides otherwise.
        SwitchBackGround(false);

        GlobalFunc.SetFont(gameObject);
    }

    #endregion

    #region Action

    /// <summary>
    /// 初始化排行条目
    /// </summary>
    /// <param name="groupInfo">信息</param>
    public void InitRankItem(CatWalkRankGroupInfo groupInfo)
    {
        // A row counts as the player's own when its dance group ID matches the player's group ID.
        SwitchBackGround(groupInfo.m_nDanceGroupID == MyDanceGroupData.m_MyGroupId);

        m_LeaderHeadIcon.InitHeadIcon(groupInfo.m_nLeaderID, groupInfo.m_isLeaderBoy);
        // If the member list is null, the member icons keep whatever state they already had.
        if (groupInfo.m_listMemberIDs != null)
        {
            for (int i = 0; i < m_arrMemberHeadIcon.Length; i += 1)
            {
                // Icons beyond the member count are hidden. m_listIsBoy is read at the same index,
                // so it must be at least as long as m_listMemberIDs.
                if (i < groupInfo.m_listMemberIDs.Count)
                {
                    m_arrMemberHeadIcon[i].gameObject.SetActive(true);
                    m_arrMemberHeadIcon[i].InitHeadIcon(groupInfo.m_listMemberIDs[i], groupInfo.m_listIsBoy[i]);
                }
                else
                {
                    m_arrMemberHeadIcon[i].gameObject.SetActive(false);
                }
            }
        }

        m_txtDanceGroupName.text = groupInfo.m_strGroupName;

        m_txtTitleName.text = groupInfo.m_strLeaderName;
        m_txtTitleJob.text = SystemTips.GetTipsContent("DanceGroup_Leader");
        m_txtMemberCount.text = groupInfo.m_nMemberCount.ToString();

        m_txtComboCount.text = groupInfo.m_nComboWinCount.ToString();
        m_txtAllCount.text = groupInfo.m_nAllWinCount.ToString();

        // If no badge is found, an error is logged and the badge texture keeps its previous image.
        CTuanhuiBadgeInfo badge = StaticData.EffectInfoMgr.GetTuanhuiBadgeInfoById(groupInfo.m_nBadgeID);
        if (badge != null)
        {
            // 团徽
            SetIcon(badge.m_spriteName);
        }
        else
        {
            Debug.LogError("CatWalkMainUI_RankItem InitRankItem, gtBadgeInfo can not be null");
        }

        // 设置排名
        SetRank(groupInfo.m_nRank);
    }


    /// <summary>
    /// Shows the loading indicator and remembers the name, so the matching release in
    /// ReleaseRankItem is possible; DownLoadIconFinish hides the indicator again.
    /// </summary>
    private void SetIcon(string strIcon)
    {
        EnableLoadingTexture(true);

        m_strGroupIcon = strIcon;
        IconLoader.LoadTextureAsync(strIcon, DownLoadIconFinish);
    }

    private void DownLoadIconFinish(string strIcon)
    {
        // Reads the texture by the name passed back from the loader. A missing texture or label
        // only logs an error.
        Texture item = IconLoader.GetTexture(strIcon);
        if (item != null)
        {
            if (m_picGroupIcon != null)
            {
                m_picGroupIcon.mainTexture = item;
            }
            else
            {
                Debug.LogError("MyDanceGroupUI_ChangeTuanhuiItem DownLoadIconFinish,m_picGroupIcon can not be null.");
            }
        }
        else
        {
            Debug.LogError("MyDanceGroupUI_ChangeTuanhuiItem DownLoadIconFinish,there is no icon: " + strIcon);
        }

        // The loading indicator is hidden whether or not the texture was found.
        EnableLoadingTexture(false);
    }

    private void EnableLoadingTexture(bool isEnable)
    {
        if (m_LoadingTexture != null)
        {
            m_LoadingTexture.SetActive(isEnable);
        }
    }

    /// <summary>
    /// 销毁排行条目
    /// </summary>
    public void ReleaseRankItem()
    {
        m_LeaderHeadIcon.ReleaseHeadIcon();

        for (int i = 0; i < m_arrMemberHeadIcon.Length; i += 1)
        {
            m_arrMemberHeadIcon[i].ReleaseHeadIcon();
        }

        // The texture is released only if one was requested, using the same callback that was
        // passed to the load.
        if (!string.IsNullOrEmpty(m_strGroupIcon))
        {
            IconLoader.ReleaseTexture(m_strGroupIcon, DownLoadIconFinish);
            m_strGroupIcon = null;
        }

        // HideAllItem calls ReleaseHeadIcon on the member icons a second time and then hides them.
        HideAllItem();
    }

    /// <summary>
    /// 设置排行
    /// </summary>
    /// <param name="nRank">排名</param>
    private void SetRank(uint nRank)
    {
        // The text label starts hidden. Ranks 1 to 4 use sprites, and every other value uses the
        // label.
        m_txtRank.gameObject.SetActive(false);

        switch (nRank)
        {
            case 1:
                {
                    m_picRank.spriteName = "pf_diyi";
                    // MakePixelPerfect resizes the sprite to the native size of the newly chosen
                    // image.
                    m_picRank.MakePixelPerfect();
                    m_picRank.gameObject.SetActive(true);
                }
                break;
            case 2:
                {
                    m_picRank.spriteName = "pf_dier";
                    m_picRank.MakePixelPerfect();
                    m_picRank.gameObject.SetActive(true);
                }
                break;
            case 3:
                {
                    m_picRank.spriteName = "pf_disan";
                    m_picRank.MakePixelPerfect();
                    m_picRank.gameObject.SetActive(true);
                }
                break;
            case 4:
                {
                    m_picRank.spriteName = "pf_disi";
                    m_picRank.MakePixelPerfect();
                    m_picRank.gameObject.SetActive(true);
                }
                break;
            default:
                {
                    // The "00" format pads to at least two digits: 7 gives "NO.07", 12 gives
                    // "NO.12" and 123 gives "NO.123". A rank of 0 would show "NO.00".
                    m_txtRank.text = "NO." + nRank.ToString("00");
                    m_txtRank.gameObject.SetActive(true);
                    m_picRank.gameObject.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// 切换背景颜色
    /// </summary>
    private void SwitchBackGround(bool isSelf)
    {
        if (isSelf)
        {
            m_picbgTop.spriteName = m_strbgTopSelf;
            m_picbgBG.spriteName = m_strbgBGSelf;
            m_picbgMember.spriteName = m_strbgMemberSelf;
            m_picbgRank.spriteName = m_strbgRankSelf;
        }
        else
        {
            m_picbgTop.spriteName = m_strbgTopOther;
            m_picbgBG.spriteName = m_strbgBGOther;
            m_picbgMember.spriteName = m_strbgMemberOther;
            m_picbgRank.spriteName = m_strbgRankOther;
        }
    }

    /// <summary>
    /// Hides every member icon after releasing it; the leader icon is left as it is.
    /// </summary>
    public void HideAllItem()
    {
        for (int i = 0; i < m_arrMemberHeadIcon.Length; i += 1)
        {
            m_arrMemberHeadIcon[i].ReleaseHeadIcon();
            m_arrMemberHeadIcon[i].gameObject.SetActive(false);
        }
    }
    #endregion
}
