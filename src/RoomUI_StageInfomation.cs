/*
 * Shows the song, mode and difficulty chosen for the stage and the button for changing them.
 * UpdateStageInfo turns the mode and level into display text, ShowDefaultInfo sets all three
 * labels to the unknown text, and SetAuthority enables the button only for the host.
 */
using UnityEngine;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Model;
using PrideLor.Client.Logic.Room;

public class RoomUI_StageInfomation : MonoBehaviour
{
    #region Variables

    [SerializeField]
    private UILabel m_SongName;
    [SerializeField]
    private UILabel m_ModeName;
    [SerializeField]
    private UILabel m_LevName;
    [SerializeField]
    private UIImageButton m_BtnSet;

    #endregion


    #region Event
	public void UpdateStageInfo(string name, SongMode mode, SongLevel level,bool isShow)
    {
        m_SongName.text = name;

        string modelName = string.Empty;
        // Random mode has its own tip text; other modes are looked up as model IDs, and an unknown
        // ID leaves the label empty.
        if (mode == SongMode.RandomMode)
        {
            modelName = SystemTips.GetTipsContent("Room_ModeRandom");
        }
        else
        {
            CModelInfo pModelInfo = ModelDataMgr.GetModelByID((byte)mode);
            if (null != pModelInfo)
            {
                modelName = pModelInfo.m_strModelName;
            }
        }
		
		m_ModeName.text = modelName;

        string tLevelName = string.Empty;
		// Any level other than Easy and Normal is shown as Hard.
		if(level == SongLevel.Easy)
		{ 
            tLevelName = SystemTips.GetTipsContent("Room_LevelEasy");
		}
		else if(level == SongLevel.Normal)
		{
            tLevelName = SystemTips.GetTipsContent("Room_LevelNormal");
		}
		else
		{
            tLevelName = SystemTips.GetTipsContent("Room_LevelHard");
		}
		
		m_LevName.text = tLevelName;

        // isShow sets whether the button is visible, while SetAuthority sets whether it can be
        // pressed.
        m_BtnSet.gameObject.SetActive(isShow);
    }

	public void ShowDefaultInfo()
	{
        string tText = SystemTips.GetTipsContent("All_Unknow");
        m_SongName.text = tText;
        m_ModeName.text = tText;
        m_LevName.text = tText;
	}

    public void SetAuthority(bool ishost)
    {
        m_BtnSet.isEnabled = ishost;
    }
    #endregion
}
