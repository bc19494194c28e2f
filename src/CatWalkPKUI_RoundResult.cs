/*
 * Fills two round-result panels from the server's round score message and the left and right
 * player and group data in CatWalkBattleData. ShowPKResult decides which score entry belongs on
 * which side by role ID, and each panel marks a win by comparing group IDs. Each panel loads its
 * group badge texture asynchronously. ReleasePKResult must be called to free those textures.
 */
using PrideLor.Client.Loader;
using UnityEngine;
using PrideLor.Client.Logic.CatWalk;
using CatWalkBattlePlayerInfo = PrideLor.Client.Logic.CatWalk.CatWalkBattlePlayerInfo;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;

/// <summary>
/// Holds one side's leader, group and score fields as a plain data record.
/// </summary>
public class CatWalkPKResultItem
{
    public uint     m_nLeaderID;
    public bool		m_isBoy;
    public string   m_strLeaderName;

    public string   m_strDanceGroupName;
    public uint     m_nDanceGroupID;
    public int      m_nDanceGroupScore;

    public int      m_nTempoScore;
    public int      m_nClothScore;
    public int      m_nViewerScore;
    public int      m_nRoundScore;
}

public class CatWalkPKResultInfo
{
    public CatWalkPKResultItem  m_leftItem;
    public CatWalkPKResultItem  m_rightItem;
}

[System.Serializable]
public class CatWalkPKResultNode
{
    [SerializeField] UILabel    m_txtLeaderName = null;
    [SerializeField] HeadIconTexture   m_HeadIcon = null;

    [SerializeField] UILabel    m_txtDanceGroupName = null;
    [SerializeField] UITexture  m_picDanceGroupIcon = null;
    [SerializeField] UILabel    m_txtDanceGroupScore = null;

    [SerializeField] UILabel    m_txtTempoScore = null;
    [SerializeField] UILabel    m_txtClothScore = null;
    [SerializeField] UILabel    m_txtViewerScore = null;
    [SerializeField] UILabel    m_txtRoundScore = null;

    [SerializeField] GameObject m_objWinIcon = null;
    [SerializeField] GameObject m_LoadingTexture = null;
    private string m_strGroupIcon;

    /// <summary>
    /// Fills every label from three sources: resultItem supplies the beat, like and total scores,
    /// playerInfo supplies the name, head icon and cloth score, and groupInfo supplies the group
    /// name, badge and round score.
    /// </summary>
    public void InitResultNode(PrideLor.Client.Network.CatWalk.TShowRoundScore resultItem, bool isWin, 
        CatWalkBattlePlayerInfo playerInfo, CatWalkBattleGroupInfo groupInfo)
    {
        this.m_txtLeaderName.text = playerInfo.m_strName;
        this.m_HeadIcon.InitHeadIcon(playerInfo.m_nRoleID, playerInfo.m_isBoy);

        this.m_txtDanceGroupName.text = groupInfo.m_strName;
        // Badge texture name, e.g. badge 7 gives "t_tuan_7". The name is kept so ReleaseNode can
        // release the same texture.
        m_strGroupIcon = "t_tuan_" + groupInfo.m_nBadge.ToString();
        IconLoader.LoadTextureAsync(m_strGroupIcon, LoadIconFinish);
        this.m_txtDanceGroupScore.text = groupInfo.m_nCurRoundScore.ToString();

        this.m_txtTempoScore.text = resultItem.m_nBeatScore.ToString();

        // The stored value is in hundredths of a percent; the float cast keeps the fraction, e.g.
        // 8550 becomes 85.5 and is shown as "85.5%".
        float clothPercent = (float)(playerInfo.m_ClothGroup.m_nPercentScore) / 100;
        this.m_txtClothScore.text = clothPercent.ToString() + "%";
        this.m_txtViewerScore.text = resultItem.m_nLikeScore.ToString();
        this.m_txtRoundScore.text = resultItem.m_nTotalScore.ToString();

        if (isWin == true)
        {
            this.m_objWinIcon.SetActive(true);
        }
        else
        {
            this.m_objWinIcon.SetActive(false);
        }
    }

    public void ReleaseNode()
    {
        if (!string.IsNullOrEmpty(m_strGroupIcon))
        {
            // Releases with the same name and callback that were used to load. Clearing the name
            // makes a second release do nothing.
            IconLoader.ReleaseTexture(m_strGroupIcon, LoadIconFinish);
            m_strGroupIcon = null;
        }
    }

    private void LoadIconFinish(string strIcon)
    {
        Texture texIcon = IconLoader.GetTexture(strIcon);
        if (texIcon != null)
        {
            m_picDanceGroupIcon.mainTexture = texIcon;
        }
        else
        {
            Debug.LogError("CatWalkPKResultNode LoadIconFinish,there is no texture: " + strIcon);
        }
        // The loading indicator is hidden even when no texture was found.
        EnableLoadingTexture(false);
    }

    private void EnableLoadingTexture(bool isEnable)
    {
        this.m_LoadingTexture.SetActive(isEnable);
    }

}



public class CatWalkPKUI_RoundResult : MonoBehaviour
{
    [SerializeField] CatWalkPKResultNode    m_leftNode  = null;
    [SerializeField] CatWalkPKResultNode    m_rightNode = null;

    public void ShowPKResult(GameMsg_S2C_TShow_NotifyRoundScore roundScore)
    {
        // With no score message, the panel hides itself instead of showing partial data.
        if (roundScore == null)
        {
            Debug.LogError("CatWalkPKUI_Result ShowPKResult, roundScore can not be null. must get in 5 second");
            this.gameObject.SetActive(false);
            return;
        }

        // The message's A and B entries are not tied to sides. If A is the left player, A goes
        // left and B goes right; otherwise B goes left and A goes right.
        if (roundScore.m_scoreA.m_nRoleID == CatWalkBattleData.LeftPlayerID)
        {
            // The other side is shown as the winner whenever this comparison fails, including when
            // the win ID matches neither group.
            bool isLeftWin = (roundScore.m_nWinGroupID == CatWalkBattleData.LeftDanceGroupInfo.m_nID);
            this.m_leftNode.InitResultNode(roundScore.m_scoreA, isLeftWin,
                               CatWalkBattleData.LeftPlayerInfo, CatWalkBattleData.LeftDanceGroupInfo);
            this.m_rightNode.InitResultNode(roundScore.m_scoreB, !isLeftWin, 
                               CatWalkBattleData.RightPlayerInfo, CatWalkBattleData.RightDanceGroupInfo);
        }
        else
        {
            bool isRightWin = (roundScore.m_nWinGroupID == CatWalkBattleData.RightDanceGroupInfo.m_nID);
            this.m_leftNode.InitResultNode(roundScore.m_scoreB, !isRightWin,
                               CatWalkBattleData.LeftPlayerInfo, CatWalkBattleData.LeftDanceGroupInfo);
            this.m_rightNode.InitResultNode(roundScore.m_scoreA, isRightWin,
                               CatWalkBattleData.RightPlayerInfo, CatWalkBattleData.RightDanceGroupInfo);
        }
    }

    public void ReleasePKResult()
    {
        this.m_leftNode.ReleaseNode();
        this.m_rightNode.ReleaseNode();
    }
}
