/*
 * Lays out the lantern room's member slots from RoomData: ClearPlayerList empties every slot and
 * shows a loading sprite, and SetPlayerList reads dancer positions 0 to 3 and fills slots in
 * order. Slots left over are cleared and hidden, and the grid is repositioned to close the gaps.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Room;
using UnityEngine;

public class LanternRoom_PlayerList : MonoBehaviour
{
    [SerializeField]
    private UISprite m_SpriteLoading;
    [SerializeField]
    private UIGrid m_Grid;

    [SerializeField]
    private LanternRoom_PlayerInfo[] m_ArrayInfo;

    /// <summary>
    /// Slots are packed: tempIndex advances only for players who exist and carry lantern info, so
    /// empty positions leave no hole in the grid.
    /// </summary>
    public void SetPlayerList()
    {
        this.ClearPlayerList();
        // Hides the loading sprite that ClearPlayerList just showed.
        m_SpriteLoading.gameObject.SetActive(false);
        int tempIndex = 0;
        for (int tempPos = 0; tempPos < 4; ++tempPos)
        {
            RoomPlayer tempPlayer = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, tempPos);
            if (tempPlayer != null)
            {
                // A player without lantern info gets no slot and only logs an error.
                if (tempPlayer.m_LanternInfo != null)
                {
                    // Players beyond the number of slots in m_ArrayInfo are silently dropped.
                    if (tempIndex < this.m_ArrayInfo.Length)
                    {
                        LanternRoom_PlayerInfo tempPlayerInfo = this.m_ArrayInfo[tempIndex];
                        // Re-filling is skipped when the slot already shows this RoleID, which
                        // also avoids restarting its photo download.
                        if (tempPlayerInfo != null && tempPlayerInfo.RoleID != tempPlayer.RoleID)
                        {
                            tempPlayerInfo.gameObject.SetActive(true);
                            bool tempIsBoy = tempPlayer.RoleSex == Sex_Type.Male ? true : false;
                            tempPlayerInfo.SetPlayerInfo(tempPlayer.RoleID, tempPlayer.RoleName, tempIsBoy, tempPlayer.IsHost, tempPlayer.m_LanternInfo);
                        }
                        ++tempIndex;
                    }
                }
                else
                {
                    Debug.LogError("Player NO Lantern Info !");
                }
            }
        }

        // Starts at the first unused slot, so e.g. with 2 players and 4 slots it clears and hides
        // slots 2 and 3.
        for (; tempIndex < this.m_ArrayInfo.Length; ++tempIndex)
        {
            LanternRoom_PlayerInfo tempPlayerInfo = this.m_ArrayInfo[tempIndex];
            if (tempPlayerInfo != null)
            {
                tempPlayerInfo.ClearPlayerInfo();
                tempPlayerInfo.gameObject.SetActive(false);
            }
        }
        this.m_Grid.Reposition();
    }

    public void ClearPlayerList()
    {
        for (int tempIndex = 0; tempIndex < this.m_ArrayInfo.Length; ++tempIndex)
        {
            LanternRoom_PlayerInfo tempPlayerInfo = this.m_ArrayInfo[tempIndex];
            if (tempPlayerInfo != null)
            {
                tempPlayerInfo.ClearPlayerInfo();
                tempPlayerInfo.gameObject.SetActive(false);
            }
        }
        this.m_SpriteLoading.gameObject.SetActive(true);
    }
}
