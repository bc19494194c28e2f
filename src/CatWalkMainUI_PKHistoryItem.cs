/*
 * Draws one history row: a title built from the season and period, a win or lose sprite, and two
 * group panels. The left panel gets the winner only when the winner's group ID equals the player's
 * own group. Otherwise the loser goes on the left. So the player's group sits on the left whenever
 * it won.
 */
using UnityEngine;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Loader;
using PrideLor.Client.Data.GeneEffect;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Common;

public class CatWalkMainUI_PKHistoryItem : MonoBehaviour
{
    [SerializeField]
    CatWalkMainUI_PKHistoryGroupInfo m_LeftDanceGroup;
    [SerializeField]
    CatWalkMainUI_PKHistoryGroupInfo m_RightDanceGroup;
    [SerializeField]
    UILabel m_txtData;
    [SerializeField]
    UISprite m_picWin;
    [SerializeField]
    UISprite m_picLose;

    void Start()
    {
        GlobalFunc.SetFont(this.gameObject);
    }

    public void InitPKHistoryItem(CatWalkHistoryInfo pkHistory)
    {
        // Without the title label, the sprites and panels are not touched either.
        if(m_txtData != null)
        {
            // The argument array leaves its first slot empty, and the season and period fill the
            // next two.
            string strData = SystemTips.GetTipsContent("CatWalkHistory_ItemTitle", new string[]{string.Empty, 
                                                                                                pkHistory.m_nSeasonID.ToString(),
                                                                                                pkHistory.m_nPeriod.ToString()});
            m_txtData.text = strData;

            // Matching the ID is the only test, so a match the player's group did not take part in
            // also shows the lose sprite.
            bool isWinner = (pkHistory.m_winner.m_nDanceGroupID == MyDanceGroupData.m_MyGroupId);
            m_picWin.gameObject.SetActive(isWinner);
            m_picLose.gameObject.SetActive(!isWinner);
            if (isWinner)
            {
                m_LeftDanceGroup.InitHistoryGroupInfo(pkHistory.m_winner);
                m_RightDanceGroup.InitHistoryGroupInfo(pkHistory.m_loser);
            }
            else
            {
                m_LeftDanceGroup.InitHistoryGroupInfo(pkHistory.m_loser);
                m_RightDanceGroup.InitHistoryGroupInfo(pkHistory.m_winner);
            }
        }
        else
        {
            Debug.LogError("CatWalkMainUI_PKHistoryItem InitPKHistoryItem,m_txtData can not be null.");
        }
    }

    public void ReleaseHistoryItem()
    {
        m_LeftDanceGroup.ReleaseHistoryGroupInfo();
        m_RightDanceGroup.ReleaseHistoryGroupInfo();
    }
}
