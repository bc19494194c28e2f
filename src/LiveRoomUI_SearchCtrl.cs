/*
 * Searches the live room for a player by typed role ID and shows either the found player's name
 * and room role or a not-found marker. The input field is cleared after every search, and Start
 * and closing both reset the panel so neither result shows.
 */
using UnityEngine;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Common;

public class LiveRoomUI_SearchCtrl : MonoBehaviour
{
    [SerializeField]
    private UIInput m_InputRoleID;
    [SerializeField]
    private GameObject m_CannotFind;
    [SerializeField]
    private GameObject m_FindRes;
    [SerializeField]
    private UILabel m_LabelRoleName;
    [SerializeField]
    private UILabel m_LabelRoleType;

	
	void Start()
	{
        _Init();
	}
	
	void OnClickFind()
    {
        uint nRoleID = 0;

        // Input that does not parse shows a tip instead and leaves the previous result panels as
        // they were.
        if (CheckInput(ref nRoleID))
        {
            RoomPlayer searchPlayer = RoomData.SearchLiveRoomPlayer(nRoleID);
            if (searchPlayer != null)
            {
                m_FindRes.SetActive(true);
                m_CannotFind.SetActive(false);
                SetRoleInfo(searchPlayer.RoleName, searchPlayer.RoleType);
            }
            else
            {
                m_FindRes.SetActive(false);
                m_CannotFind.SetActive(true);
            }
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("LiveMode_InputTip_Personal"), null);
        }
        ClearInput();
    }

    private void SetRoleInfo(string roleName, RoleRoomType type)
    {
        m_LabelRoleName.text = roleName;
        // The role type text comes from a tips key built from the enum name, so
        // RoleRoomType.Dancer looks up LiveRoom_Dancer.
        m_LabelRoleType.text = SystemTips.GetTipsContent("LiveRoom_" + type.ToString());
    }

    private bool CheckInput(ref uint roleID)
    {
        string strID = m_InputRoleID.text;
        int _id = 0;
        // Empty or non-numeric text fails and leaves roleID untouched; on success the parsed int
        // is cast to uint.
        if (!int.TryParse(strID, out _id))
        {
            return false;
        }
        roleID = (uint)_id;

        return true;
    }

    private void OnClickClose()
    {
        _Init();
        this.gameObject.SetActive(false);
    }

    private void ClearInput()
    {
        m_InputRoleID.text = string.Empty;
    }

    private void _Init()
    {
        ClearInput();
        m_FindRes.SetActive(false);
        m_CannotFind.SetActive(false);
    }
}
