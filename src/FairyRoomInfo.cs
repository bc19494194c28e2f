/*
 * Fills a room panel with its id and, from DanceGroupFairyData, its contest level and level
 * progress.
 */
using UnityEngine;

using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.DanceGroup;

public class FairyRoomInfo : MonoBehaviour
{
    [SerializeField]
    UILabel m_LblRoomID = null;
    [SerializeField]
    UILabel m_LblRoomLevel = null;
    [SerializeField]
    UILabel m_LblRoomProgress = null;

    public void SetRoomInfo(uint roomId)
    {
        m_LblRoomID.text = roomId.ToString();        
        RefreshLevelAndScore();
    }

    public void RefreshLevelAndScore()
    {
        string roomLevel = null;
        string roomProgress = null;
        // Level and progress come from the data only while the contest state is Start; in any
        // other state, both labels show the localized unknown text.
        if ((PrideLor.Client.Common.FairyState.Start) == DanceGroupFairyData.m_FairyState)
        {
            roomLevel = DanceGroupFairyData.m_nCurLevelId.ToString();
            roomProgress = DanceGroupFairyData.GetLevelPercent("FairyRoom_Progress");
        }
        else
        {
            roomLevel = SystemTips.GetTipsContent("All_Unknow");
            roomProgress = SystemTips.GetTipsContent("All_Unknow");
        }


        // The level text goes in the second slot of the argument array for the FairyRoom_Level
        // tip, and the first slot is null.
        m_LblRoomLevel.text = SystemTips.GetTipsContent(
            "FairyRoom_Level",
            new string[] { null, roomLevel });


        m_LblRoomProgress.text = roomProgress;
    }
}
