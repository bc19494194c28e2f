/*
 * A ranking panel. Init enables the reward button from DanceGroupFairyData's last-reward flag.
 * RefreshRankList frees the cached rows, resets the scroll panel and adds one row for each
 * non-null entry of the chosen rank list. Rows in the first positions get badge sprites by index.
 * The method also finds the main player's position and shows either that rank or an out-of-rank
 * text.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;

public class DanceGroupFairyRank : MonoBehaviour {
	#region variables

	[SerializeField]
	UILabel m_LblRoleRank;

	[SerializeField]
	GameObject m_GoRankItemPrefab;
	[SerializeField]
	UISimpleGrid m_GirdRank;
	[SerializeField]
	UIDraggablePanel m_PanelRank;
	[SerializeField]
	Vector3 m_Offset = Vector3.zero;

	[SerializeField]
	string[] m_RankSprNames;

	[SerializeField]
	UIImageButton m_BtnReward;

	DragpanelItemCache<DanceGroupFairyRankItem> m_RankItemCache;
	/// <summary>
	/// The cache is created on first use, after the serialized prefab, grid and panel references
	/// are set.
	/// </summary>
	DragpanelItemCache<DanceGroupFairyRankItem> RankItemCache{
		get{
			if (m_RankItemCache == null) {
				m_RankItemCache = new DragpanelItemCache<DanceGroupFairyRankItem> (m_GoRankItemPrefab, m_GirdRank, m_Offset,m_PanelRank);
			}
			return m_RankItemCache;
		}
	}

	#endregion

	#region properties


	#endregion

	#region override


	#endregion

	#region implement methods

	public void Init()
	{
		RefreshRewardState (DanceGroupFairyData.m_HasLastReward);
	}

	public void RefreshRewardState(bool isEnabled)
	{
		if (m_BtnReward != null) {
			m_BtnReward.isEnabled = isEnabled;
		}
	}

	public void RefreshRankList(DanceGroupFairyRankType type)
	{
		int nRank = 0;
		string msg = null;
		uint roleId = CommonLogicData.MainPlayerID;

		DragpanelItemCache<DanceGroupFairyRankItem> cache = RankItemCache;

		cache.ResetCache ();
		m_PanelRank.ResetPosition ();
		List<FairyRankParam> lstRank = DanceGroupFairyData.GetRankListByType(type);

		if (lstRank != null && lstRank.Count > 0) {
			DanceGroupFairyRankItem rankItem = null;
			FairyRankParam param = null;
			string strRankNum = string.Empty;
			string sprRank = string.Empty;

			for (int i=0; i<lstRank.Count; i++) {
				param = lstRank [i];
				if (param != null) {
					if (param.m_RoleId == roleId) {
						// The rank is the list index plus one, so null entries still count as
						// places. For example, a match at index 2 shows rank 3. If the player
						// appears twice, the later match wins.
						nRank = i + 1;
					}
					rankItem = cache.OccupyItem ();
					if (rankItem != null) {
						// Badge names are indexed by position. Positions beyond the array get an
						// empty name, which makes the row hide its badge.
						if (i < m_RankSprNames.Length) {
							sprRank = m_RankSprNames [i];
						} else {
							sprRank = string.Empty;
						}
						strRankNum = param.m_RankValue.ToString ();
						rankItem.SetRankItem (param.m_StrName, strRankNum, sprRank);
					} else {
						Debug.LogError ("DanceGroupFairyRank.InitRankList OccupyItem fail");
					}
				} else {
					Debug.LogError ("DanceGroupFairyRank.InitRankList param can not be null");
				}
			}
		}

		// nRank stays 0 when the player is not found, including when the list is null or empty,
		// which leads to the out-of-rank text.
		if (nRank > 0) {
			msg = SystemTips.GetTipsContent ("FairyRank_Rank", new string[] { string.Empty, nRank.ToString () });
		} else {
			msg = SystemTips.GetTipsContent ("FairyRank_OutOfRank");
		}

		m_LblRoleRank.text = msg;
	}

	#region event callback

	void OnClickClose()
	{
		gameObject.SetActive (false);
	}

	#endregion
	#endregion

	#region helper methods

	#endregion

	#region helper class
	#endregion
}
