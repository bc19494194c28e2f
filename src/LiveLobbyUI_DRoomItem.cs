/*
 * Displays one room cell of the lobby list. UpdateRoom fills it from a room's brief info and marks
 * it valid, ClearRoom marks it empty, and ShowRoom reapplies the stored status and the player-slot
 * visibility. A click on a valid cell asks the lobby controller to enter the room by its ID. Each
 * player slot records its last visibility so it can be restored.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Lantern;

[System.Serializable]
public class LiveLobbyUI_DRoomPlayerItem
{
    //角色名字
    [SerializeField]
    private GameObject mParent;

    [SerializeField]
    private UILabel mRoleName;

    public void SetRoleName(string roleName)
    {
        mRoleName.text = roleName;
    }

    /// <summary>
    /// Holds the value from the last SetVisible call. RestoreVisible reapplies it to the slot's
    /// object.
    /// </summary>
    private bool mVisible;

    public void SetVisible(bool isActive)
    {
        mVisible = isActive;
        mParent.SetActive(isActive);
    }

    public void RestoreVisible()
    {
        mParent.SetActive(mVisible);
    }
}

/****************
 * 
 * 房间信息
 * 
 * **************/

public class LiveLobbyUI_DRoomItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_RoomName;//房名

    [SerializeField]
    private LiveLobbyUI_DRoomPlayerItem[] mPlayerItem;

    [SerializeField]
    private GameObject mEndBtn;

    [SerializeField]
    private UILabel mLabelAudienceCount;

    [SerializeField]
    private UISprite m_RoomStatus;//直播状态

    [SerializeField]
    private UILabel mLabelOtherTips;//自定义模式提示

    /// <summary>
    /// True after UpdateRoom receives non-null info and false after ClearRoom. It gates ShowRoom
    /// and room clicks.
    /// </summary>
    bool m_bValid;
    uint m_nRoomID;
    LiveRoomStatus mRoomStatus;

    LiveLobbyUI_Ctrl m_LobbyCtrl;

    void Start()
    {
        GlobalFunc.SetFont(this.gameObject);
    }

    //初始化房间
    public void ShowRoom()
    {
        // Only a room filled by UpdateRoom is shown again; its status is reapplied and each player
        // slot gets back the visibility UpdateRoom gave it.
        if (m_bValid)
        {
            SetStatus(mRoomStatus);
            for (int i = 0; i < mPlayerItem.Length; ++i)
                mPlayerItem[i].RestoreVisible();
        }
    }
    void SetStatus(LiveRoomStatus status)
    {
        // A status of End or any value above it shows the end button, Playing shows the status
        // sprite, and any other status hides both.
        if (status >= LiveRoomStatus.End)
        {
            m_RoomStatus.gameObject.SetActive(false);
            mEndBtn.gameObject.SetActive(true);
        }
        else if (status == LiveRoomStatus.Playing)
        {
            m_RoomStatus.gameObject.SetActive(true);
            mEndBtn.gameObject.SetActive(false);
        }
        else
        {
            mEndBtn.gameObject.SetActive(false);
            m_RoomStatus.gameObject.SetActive(false);
        }
    }
    //设置房间
    public void UpdateRoom(LiveRoomBriefInfo roomInfo)
    {
        if (roomInfo != null)
        {
            m_bValid = true;
            mRoomStatus = (LiveRoomStatus)roomInfo.m_RoomStatus;
            SetStatus(mRoomStatus);
            m_nRoomID = roomInfo.m_nRoomID;
            m_RoomName.text = roomInfo.m_nRoomName;
            mLabelAudienceCount.text = roomInfo.m_nAudienceCount.ToString();
            // A room in the Other mode shows its free text and hides all player slots.
            if (roomInfo.m_nModeID == (byte)CreateRoomType.Other)
            {
                mLabelOtherTips.text = roomInfo.m_strOtherContent;
                for (int i = 0; i < mPlayerItem.Length; ++i)
                    mPlayerItem[i].SetVisible(false);
            }
            else
            {
                // The name list may be shorter than the slots, and a missing or empty name hides
                // the slot. For example, 2 names and 4 slots leave slots 0 and 1 visible and slots
                // 2 and 3 hidden.
                for (int i = 0; i < mPlayerItem.Length; ++i)
                {
                    mLabelOtherTips.text = string.Empty;
                    string roleName = string.Empty;
                    if(roomInfo.m_szPlayerName.Count > i)
                    {
                        roleName = roomInfo.m_szPlayerName[i];
                    }
                    if (roleName != string.Empty)
                    {
                        mPlayerItem[i].SetVisible(true);
                        mPlayerItem[i].SetRoleName(roleName);
                    }
                    else
                    {
                        mPlayerItem[i].SetVisible(false);
                    }
                }
            }
        }
    }

    //清空房间
    public void ClearRoom()
    {
        // Only the flag and the name are cleared. The other labels keep their text, but ShowRoom
        // and clicks ignore the cell until the next UpdateRoom.
        m_bValid = false;
        m_RoomName.text = string.Empty;
    }

    public void SetControl(LiveLobbyUI_Ctrl control)
    {
        m_LobbyCtrl = control;
    }

    void OnRoomClick()
    {
        if (m_bValid && m_LobbyCtrl != null)
        {
            m_LobbyCtrl.RequestTryEnterRoom(m_nRoomID);
        }
    }
}
