/*
 * Builds the relationship options for the apply window from an item cache and opens or closes the
 * list's panel. Init recycles all cached items, then walks FriendRelation values upward from
 * Friend while the byte value is below 10. It adds an item only for relations
 * FriendData.IsExitRelationship accepts for the player's and target's sexes.
 */
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Friend;
using UnityEngine;
using HutongGames.PlayMaker;

public class FriendUI_ApplyRelList : MonoBehaviour
{
	[SerializeField]
    private GameObject itemPrefab;
	[SerializeField]
	private FriendUI_ApplyCtrl friendApplyCtrl;
	[SerializeField]
	private PlayMakerFSM playMakerFSM;
	[SerializeField]
	private UIPanel m_SelfPanel;

    private ItemCache<FriendUI_ApplyRelItem> m_ItemCache;

	public void Init()
	{
        if (m_ItemCache == null)
        {
            // The cache is created once and reused, so later calls recycle the same item objects.
            m_ItemCache = new ItemCache<FriendUI_ApplyRelItem>(itemPrefab, transform);
        }

        m_ItemCache.ResetCache();
        // Items stack downward 38 units apart: the first accepted relation sits at y 0, the second
        // at -38, the third at -76.
        int y = 0;
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
        {
            for (FriendRelation curMode = FriendRelation.Friend; (byte)curMode < 10; curMode++)
            {
                if (FriendData.IsExitRelationship(curMode, player.RoleAttr.IsBoy, friendApplyCtrl.FriendIsBoy))
                {
                    FriendUI_ApplyRelItem curRelItem = m_ItemCache.OccupyItem();
                    Transform tempTrans = curRelItem.transform;
                    tempTrans.localPosition = new Vector3(0.0f, y, 0.0f);

                    y -= 38;

                    curRelItem.m_FriendApplyCtrl = friendApplyCtrl;
                    curRelItem.SetMode(curMode);
                    curRelItem.InitRelItem(playMakerFSM);
                }
            }
        }
        else
        {
            Debug.LogError("FriendUI_ApplyRelList Init, PlayerBase can not be null.");
        }
	}

	
    #region playmaker functions

    private void OnBlockingClickEvent()
    {
        // The FSM is sent "OnClick" only while its "bool" variable is false; when it is true,
        // nothing happens.
        FsmBool isHide = playMakerFSM.FsmVariables.GetFsmBool("bool");
        if (!isHide.Value)
        {
            playMakerFSM.Fsm.Event("OnClick");
        }
    }

	private void OnTanchuFinishEvent ()
	{
		SetPanelState (true);
	}

	private void OnSuojinFinishEvent ()
	{
		SetPanelState (false);
	}

    #endregion

	public void SetPanelState(bool stat)
	{
		m_SelfPanel.enabled = stat;
	}
}
