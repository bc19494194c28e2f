/*
 * Represents one relationship option in the apply window's list. SetMode stores a FriendRelation
 * and shows its localized title. A click applies that relation to m_FriendApplyCtrl through
 * SetRelship, then sends "OnClick" to the FSM given by InitRelItem.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Friend;
using UnityEngine;

public class FriendUI_ApplyRelItem : CacheItemBase
{
	[SerializeField]
	private UILabel modeLabel;

    /// <summary>
    /// Assigned by FriendUI_ApplyRelList.Init each time the item is taken from the cache.
    /// </summary>
    [HideInInspector]
	public FriendUI_ApplyCtrl m_FriendApplyCtrl;
	private FriendRelation m_Relationship;
	private PlayMakerFSM m_ParentFSM;

    #region monobehavior functions

    void Start()
    {
        modeLabel.font = GlobalValue.s_UIFont;
    }

	#endregion
	
	public void SetMode(FriendRelation mode)
	{
		m_Relationship = mode;
		modeLabel.text = GetModeTxtName(m_Relationship);
	}
    
	public void InitRelItem(PlayMakerFSM fsm)
	{
		m_ParentFSM = fsm;
	}
    
    #region event response
    
	private void OnClickEvent()
	{
		if(m_FriendApplyCtrl != null)
		{
			m_FriendApplyCtrl.SetRelship(m_Relationship);
		}
		// Sent even when m_FriendApplyCtrl is null, but InitRelItem must have set the FSM first.
		m_ParentFSM.SendEvent("OnClick");
	}

    #endregion

	#region tools functions

	private string GetModeTxtName(FriendRelation mode)
	{
		// Friend and any relation without a case fall back to the "Fri_Default" key.
		string strShowTitle = "Fri_Default";
		switch (mode)
		{
		case FriendRelation.BrotherAndBrother:
			strShowTitle = "FriRelation_Brother";
			break;
		case FriendRelation.BrotherAndSister:
			strShowTitle = "FriRelation_BrotherAndSister";
			break;
		case FriendRelation.SisterAndBrother:
			strShowTitle = "FriRelation_Siblings";
			break;
		case FriendRelation.SisterAndSister:
			strShowTitle = "FriRelation_Sister";
			break;
		case FriendRelation.Faction:
			strShowTitle = "FriRelation_Gang";
			break;
		case FriendRelation.MasterAndApprentice:
			strShowTitle = "FriRelation_Teacher";
			break;
		case FriendRelation.HostAndServant:
			strShowTitle = "FriRelation_Ds";
			break;
		case FriendRelation.LdolAndFans:
			strShowTitle = "FriRelation_Star";
			break;
		}
		return SystemTips.GetTipsContent(strShowTitle);
	}
	#endregion
}
