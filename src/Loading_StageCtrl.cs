/*
 * Stage loading screen that shows one progress bar per room dancer. The first LOADING_STAGE_SHOW
 * true while the count is zero activates it and runs Refresh, which assigns the four fixed
 * Loading_StageItem slots to players and maps each role ID to its slot. Later shows only add to
 * the count. Server progress messages update the slot found by role ID. When the count drops back
 * to zero, the screen hides and the mapping is cleared for the next round.
 */
using UnityEngine;
using System.Collections.Generic;

using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Room;

public class Loading_StageCtrl : NetMonoBehaviour
{
	// 游戏Tips
	[SerializeField]
	private UILabel m_TipLabel;
	// 玩家进度条显示项
	[SerializeField]
	private Loading_StageItem m_StageItem1;
	[SerializeField]
	private Loading_StageItem m_StageItem2;
	[SerializeField]
	private Loading_StageItem m_StageItem3;
	[SerializeField]
	private Loading_StageItem m_StageItem4;
	// 玩家物件父节点
	[SerializeField]
	private Transform m_ItemParentTran;

	// 引用计数
	private int m_nInUsing;

	// 进度条数量（有几名玩家就显示几个）
	private int m_OccupyCount = 0;
	// 玩家进度记录：玩家Id ⇔ 进度物件
	private Dictionary<uint, Loading_StageItem> m_ProgressDic = new Dictionary<uint, Loading_StageItem>();
	// 所有资源组成的进度物件集（全局显示物件）
	private List<Loading_StageItem> m_stageItemList = new List<Loading_StageItem>();

	void Awake()
	{
		GlobalFunc.SetFont(gameObject);

		// 获取资源
		m_stageItemList.Add(m_StageItem1);
		m_stageItemList.Add(m_StageItem2);
		m_stageItemList.Add(m_StageItem3);
		m_stageItemList.Add(m_StageItem4);

		// 默认不显示
		gameObject.SetActive(false);

		Messenger<bool>.AddListener("LOADING_STAGE_SHOW", ShowStageLoading);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LoadingStartRoomProgress, OnGetProcessorResult);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		Messenger<bool>.RemoveListener("LOADING_STAGE_SHOW", ShowStageLoading);
	}

	#region Logic Functions

	// 网络消息（当前加载进度）
	private void OnGetProcessorResult(GameMsgBase bMsg)
	{
		GameMsg_S2C_LoadingStartRoomProgress msg = bMsg as GameMsg_S2C_LoadingStartRoomProgress;
		// Progress for a role with no slot, such as a skipped boss or a message arriving while the
		// screen is hidden, is ignored.
		if (msg != null && m_ProgressDic.ContainsKey(msg.m_nRoleID))
		{
			Loading_StageItem progressSprite = m_ProgressDic[msg.m_nRoleID];
			progressSprite.RefreshProgress(msg.m_nRate);
		}
	}

	private void ShowStageLoading(bool bShow)
	{
		if (bShow)
			ShowOne();
		else
			HideOne();
	}

	// 刷新数据
	private void Refresh()
	{
		int showCount = 0;
		List<RoomPlayer> roomPlayerList = RoomData.GetRoomDancers();
		for (int i = 0, listLength = roomPlayerList.Count; i < listLength; i++)
		{
			RoomPlayer curPlayer = roomPlayerList[i];
			if (curPlayer == null)
				continue;

			// Bosses get no bar in Lantern, Challenge and BigMama rooms; in other room types they
			// are listed like any dancer.
			if (RoomData.RoomType == CreateRoomType.Lantern && curPlayer.IsBoss)
				continue;

			if(RoomData.RoomType == CreateRoomType.Challenge && curPlayer.IsBoss)
				continue;

			if(RoomData.RoomType == CreateRoomType.BigMama && curPlayer.IsBoss)
				continue;

			// There are four slots, so at most four counted players fit. Role IDs must be
			// distinct, as Dictionary.Add throws on a repeated key.
			Loading_StageItem curItem = m_stageItemList[m_OccupyCount];
			m_OccupyCount++;

			// 复原数据
			curItem.ResetData();

			// 刷新信息
			curItem.RefreshName(curPlayer.RoleName);

			// 记录
			m_ProgressDic.Add(curPlayer.RoleID, curItem);

			showCount++;
		}

		// 将不需要的进度条隐藏
		for (int i = m_OccupyCount; i < m_stageItemList.Count; i++)
		{
			Loading_StageItem curItem = m_stageItemList[i];
			curItem.Hide();
		}

		// 刷新进度条父节点位置
		Vector3 parentPos = m_ItemParentTran.localPosition;
		// Shifts the bar row right by 75 per missing player: two players give x = 150, four give
		// 0.
		parentPos.x = (4 - showCount) * 75;
		m_ItemParentTran.localPosition = parentPos;

		// 刷新Tips
		string strTip = LoadingTipsMgr.GetTipRandom();
		// Without a random tip the label is cleared rather than showing the prefix alone.
		if (!string.IsNullOrEmpty(strTip))
		{
			m_TipLabel.text = SystemTips.GetTipsContent("Loading_Tip") + SystemTips.GetTipsContent("All_Colon") + strTip;
		}
		else
		{
			m_TipLabel.text = string.Empty;
		}
	}

	private void ResetItems()
	{
		m_OccupyCount = 0;
		m_ProgressDic.Clear();
	}

	// 显示一下
	private void ShowOne()
	{
		if (m_nInUsing > 0)
		{
			// 引用计数增加
			m_nInUsing++;
		}
		else
		{
			// 显示读条界面
			gameObject.SetActive(true);

			// 设置当前使用人数
			m_nInUsing = 1;

			// 刷新数据
			Refresh();
		}
	}

	// 隐藏一下
	private void HideOne()
	{
		if (m_nInUsing > 0)
		{
			// 引用计数减少
			m_nInUsing--;
		}

		if (m_nInUsing <= 0)
		{
			// 引用计数为零，隐藏读条界面
			gameObject.SetActive(false);

			// 复位数据
			ResetItems();
		}
	}

	#endregion
}
