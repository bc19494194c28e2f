/*
 * Fills one ranking row in the fairy score window. It shows the player's room name and either the
 * score or the VIP buff, depending on the row's configured type.
 */
using UnityEngine;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Data.Tips;

public class DanceGroupFairyScoreItem : MonoBehaviour
{
    private enum FairyScoreType
    {
        Score,
        VipBuff,
    }

    #region SerializeField

    [SerializeField]
    private FairyScoreType m_ScoreType;

    [SerializeField]
    private UILabel m_LblName;

    [SerializeField]
    private UISprite m_SprVip;

    [SerializeField]
    private UILabel m_LblValue;

    #endregion

    #region GameLogic

    /// <summary>
    /// Looks the player up among the room's dancers by role id. If none is found, the row keeps
    /// whatever it showed before. Score rows append the score suffix tip to the number. VipBuff
    /// rows format the buff and also set the VIP sprite from the player's VIP flag and level.
    /// </summary>
    public void ShowScore(FairyScoreParam info)
    {
        if(info != null)
        {
            uint nId = info.m_nRoleId;
            RoomPlayer player = RoomData.GetRoomDancerById(nId);
            if(player != null)
            {
                string value = string.Empty;
                m_LblName.text = player.RoleName;
                if(m_ScoreType == FairyScoreType.Score)
                {
                    value = info.m_nScore + SystemTips.GetTipsContent("All_Score");
                }
                else if(m_ScoreType == FairyScoreType.VipBuff)
                {
	                value = SystemTips.GetTipsContent("FairyScore_VipBuff", null, info.m_nVipBuff.ToString());
                    m_SprVip.spriteName = VIPData.GetVIPSpriteName(player.IsVIP, player.VIPLevel);
                }
                m_LblValue.text = value;
            }
        }
        else
        {
            Debug.LogError("DanceGroupFairyScoreItem.ShowScore info can't be null");
        }
    }

    #endregion
}
