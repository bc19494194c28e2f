/*
 * A grid cell that shows one received blessing: the sender's name and the blessing text looked up
 * by index. The grid calls OnCellCreate, OnCellAdd and OnCellShow on it; OnCellShow rebuilds the
 * cell only when it is given a different FestivalBlessItem object.
 */
using UnityEngine;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Network.Activity;

public class FestivalUI_BlessItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_FriendName;
    [SerializeField]
    private UILabel m_BlessWord;
    [SerializeField]
    private UIDragPanelContents m_DragContent;
    
    public FestivalBlessItem m_BlessInfo;

    private void SetBless(FestivalBlessItem info)
    {
        if (info == null)
        {
            Debug.Log("Set Bless Error: info is null");
            return;
        }

        m_FriendName.text = SystemTips.GetTipsContent("Festival_BlessWord", new string[] { "", info.m_RoleName });
        
        // The text is taken from AllActivityData by the stored word index; leading spaces are
        // added before it.
        string temp = "       " + AllActivityData.GetBlessWordByIndex(info.m_BlessWord);
        m_BlessWord.text = temp;
        
        m_BlessInfo = info;
    }

    private void OnCellCreate(System.Collections.Generic.List<object> attachData)
    {
        // Expects the drag panel at index 1 of the attached data, which is the order
        // FestivalUI_BlessList.Awake attaches it, after the control. A different order makes this
        // cast throw.
        UIDraggablePanel panel = (UIDraggablePanel)attachData[1];
        m_DragContent.draggablePanel = panel;
    }
	
	private void OnCellAdd()
	{	
		GlobalFunc.SetFont(gameObject);	
	}
	
	private void OnCellShow(object refreshData)
	{
		FestivalBlessItem item = (FestivalBlessItem)refreshData;
		// Compares references, not contents, so an entry that was edited in place but is still the
		// same object is not redrawn.
		if (item != null && (object)m_BlessInfo != (object)item)
		{		        
		    SetBless(item);
		}
	}
}
