/*
 * Fills in one VIP level page: a numbered privilege text, a daily-reward section with its own item
 * grid, and a one-off reward grid. InitVipPrivilegeInfo clears the daily grid first, then builds
 * the daily section, the privilege text and the reward items, and repositions the areas only after
 * that, because the positions depend on the privilege label's new text and on the daily item
 * count. Daily items are instantiated on every call and destroyed by ClearData, while reward items
 * come from a reusable DragpanelItemCache. The privilege text's height is estimated as a count of
 * lines from the font's printed width, not read from the label.
 */
using System.Collections.Generic;
using System.Text;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.VIP;
using PrideLor.Client.Logic.Reward;
using UnityEngine;

/// <summary>
///VIP信息表格项
/// </summary>
public class VIPUI_InfoItem : MonoBehaviour
{
	/// <summary>
	/// 奖品区域
	/// </summary>
	[SerializeField]
	private GameObject m_RewardArea;
	/// <summary>
	/// 每日特权区域
	/// </summary>
	[SerializeField]
	private GameObject m_DailyRewardArea;
	/// <summary>
	/// 等级专属特权标题
	/// </summary>
	[SerializeField]
	private UILabel m_lblPrivilegeTitle;
	/// <summary>
	/// 等级专属特权
	/// </summary>
	[SerializeField]
	private UILabel m_lblPrivilege;
	/// <summary>
	/// 专属大礼grid
	/// </summary>
	[SerializeField]
	private UISimpleGrid m_RewardsGrid;
	/// <summary>
	/// Vip物品预制
	/// </summary>
	[SerializeField]
	private GameObject m_ItemPrefab;
	/// <summary>
	/// 特权区域
	/// </summary>
	[SerializeField]
	private Transform m_PrivilegeArea;
	/// <summary>
	/// 每日特权标题
	/// </summary>
	[SerializeField]
	private UILabel m_DailyRewardTitle;
	/// <summary>
	/// 每日特权内容
	/// </summary>
	[SerializeField]
	private UILabel m_DailyRewardContent;
	/// <summary>
	///每日特权奖励grid 
	/// </summary>
	[SerializeField]
	private UISimpleGrid m_DailyRewardGrid;

	/// <summary>
	/// Created on the first InitItemList call and used only for the exclusive reward grid; the
	/// daily grid does not use it.
	/// </summary>
	private DragpanelItemCache<GlobUI_GoodsItem>m_ItemCache;

	/// <summary>
	/// Grid间距
	/// </summary>
	[SerializeField]
	private float m_SpaceHeight = 2.0f;
	/// <summary>
	/// 每日特权grid偏移
	/// </summary>
	[SerializeField]
	private Vector3 m_DailyGridOffset = new Vector3(0f, -75f);
	/// <summary>
	/// 初始化vip特权信息
	/// </summary>
	/// <param name="info"></param>
	public void InitVipPrivilegeInfo(CVIPPrivilegeInfo info)
	{
		// Clearing first stops daily items from a previously shown level from staying in the grid.
		ClearData();
		if (info != null)
		{
			//设置每日奖励
			SetVipDailyReward(info);
			//设置vip专属特权列表
			SetVIPPrivilegeInfo(info);
			//设置奖品区域位置
			if (info.m_DailyRewards != null)
			{
				// With a null daily list the areas are not moved, so they stay where the previous
				// level put them.
				SetRewardYPosition(info.m_DailyRewards.Count);
			}
		}
		else
		{
			Debug.LogError("function InitVipPrivilegeInfo's parameter is null.");
		}
	}

	/// <summary>
	/// 清除数据
	/// </summary>
	public void ClearData()
	{
		// Only the daily grid is cleared here; the reward grid's items are reset by InitItemList.
		if (m_DailyRewardGrid != null)
		{
			//清除每日特权项
			m_DailyRewardGrid.DestoryItems();
		}
	}
	/// <summary>
	/// 设置特权信息
	/// </summary>
	/// <param name="info"></param>
	private void SetVIPPrivilegeInfo(CVIPPrivilegeInfo info)
	{
		//设置标题
		m_lblPrivilegeTitle.text = SystemTips.GetTipsContent("VIP_Privilege_Title", new string[] {string.Empty, info.m_nLevel.ToString()});

		string strPrivilege = string.Empty;
		string symbol = string.Empty;
		// Every included line increments index before it is formatted, so the numbers stay
		// consecutive whatever flags are off; for example, with the speaker effect off and an
		// experience bonus of 20, the bonus line is 2 and the name-colour line is 3.
		int index = 1;
		//vip特权标识
		symbol = SystemTips.GetTipsContent("VIP_Symbol", new string[] {string.Empty, info.m_nLevel.ToString()});
		// The level line and the name-colour line are always added, and every other line depends
		// on its flag or a positive count.
		strPrivilege += SystemTips.GetTipsContent("VIP_Privilege", new string[] {string.Empty, index.ToString(), symbol});
		strPrivilege += "\n";
		//特效扬声器
		if (info.m_bSpeakerFontEffe)
		{
			index++;
			symbol = SystemTips.GetTipsContent("VIP_Speaker_Effect");
			strPrivilege += SystemTips.GetTipsContent("VIP_Privilege", new string[] {string.Empty, index.ToString(), symbol});
			strPrivilege += "\n";
		}
		//额外经验
		if (info.m_nExpRateBonus > 0)
		{
			index++;
			symbol = SystemTips.GetTipsContent("VIP_Exp_Bonus", new string[] {string.Empty, info.m_nExpRateBonus.ToString()});
			strPrivilege += SystemTips.GetTipsContent("VIP_Privilege", new string[] {string.Empty, index.ToString(), symbol});
			strPrivilege += "\n";
		}
		//喜好度(排名)名字颜色
		index++;
		// Always added, and it passes m_nExpRateBonus as its argument.
		symbol = SystemTips.GetTipsContent("VIP_Role_Name_Color", new string[] {string.Empty, info.m_nExpRateBonus.ToString()});
		strPrivilege += SystemTips.GetTipsContent("VIP_Privilege", new string[] {string.Empty, index.ToString(), symbol});
		strPrivilege += "\n";
		//帮助房间内其他玩家出局
		if (info.m_bCanKickRoomPlayer)
		{
			index++;
			symbol = SystemTips.GetTipsContent("VIP_Can_Kick");
			strPrivilege += SystemTips.GetTipsContent("VIP_Privilege", new string[] {string.Empty, index.ToString(), symbol});
			strPrivilege += "\n";
		}
		//专属房间动作
		if (info.m_bExclusiveRoomAction)
		{
			index++;
			symbol = SystemTips.GetTipsContent("VIP_Room_Action");
			strPrivilege += SystemTips.GetTipsContent("VIP_Privilege", new string[] {string.Empty, index.ToString(), symbol});
			strPrivilege += "\n";
		}
		//进入房间特效
		if (info.m_bEnterRoomSoundEffe)
		{
			index++;
			symbol = SystemTips.GetTipsContent("VIP_Room_Sound");
			strPrivilege += SystemTips.GetTipsContent("VIP_Privilege", new string[] {string.Empty, index.ToString(), symbol});
			strPrivilege += "\n";
		}
		//进入房间视频
		if (!string.IsNullOrEmpty(info.m_strEnterRoomViewEffe))
		{
			index++;
			symbol = SystemTips.GetTipsContent("VIP_Room_View");
			strPrivilege += SystemTips.GetTipsContent("VIP_Privilege", new string[] {string.Empty, index.ToString(), symbol});
			strPrivilege += "\n";
		}
		//专属个人信息板
		if (info.m_bExclusiveSelfInfoBoard)
		{
			index++;
			symbol = SystemTips.GetTipsContent("VIP_Self_Info_Board");
			strPrivilege += SystemTips.GetTipsContent("VIP_Privilege", new string[] {string.Empty, index.ToString(), symbol});
			strPrivilege += "\n";
		}
		//vip在线喊话
		if (info.m_bVIPOnlineAnnounce)
		{
			index++;
			symbol = SystemTips.GetTipsContent("VIP_Online_Announce");
			strPrivilege += SystemTips.GetTipsContent("VIP_Privilege", new string[] {string.Empty, index.ToString(), symbol});
			strPrivilege += "\n";
		}
		//额外增加好友个数
		if (info.m_nMaxFriendCount > 0)
		{
			index++;
			symbol = SystemTips.GetTipsContent("VIP_Friend_Maxcount", new string[] {string.Empty, info.m_nMaxFriendCount.ToString()});
			strPrivilege += SystemTips.GetTipsContent("VIP_Privilege", new string[] {string.Empty, index.ToString(), symbol});
			strPrivilege += "\n";
		}
		//购买体力
		if (info.m_nBuyVitCount > 0)
		{
			index++;
			symbol = SystemTips.GetTipsContent("VIP_BuyVitCount", new string[] {string.Empty, info.m_nBuyVitCount.ToString()});
			strPrivilege += SystemTips.GetTipsContent("VIP_Privilege", new string[] {string.Empty, index.ToString(), symbol});
			strPrivilege += "\n";
		}
		//提升水晶附加比例
		if (info.m_nMaxCrystalAdd > 0)
		{
			index++;
			symbol = SystemTips.GetTipsContent("VIP_MaxCrystalAdd", new string[] {null, info.m_nMaxCrystalAdd.ToString()});
			strPrivilege += SystemTips.GetTipsContent("VIP_Privilege", new string[] {null, index.ToString(), symbol});
			strPrivilege += "\n";
		}
		//提升女神挑战的次数
		if (info.m_nChallengeChance > 0)
		{
			index++;
			symbol = SystemTips.GetTipsContent("VIP_Challenge_Chance", new string[] {string.Empty, info.m_nChallengeChance.ToString()});
			strPrivilege += SystemTips.GetTipsContent("VIP_Privilege", new string[] {string.Empty, index.ToString(), symbol});
			strPrivilege += "\n";
		}
		//魅力女神每日免费次数提升
		if (info.m_nFairyChallengeCount > 0)
		{
			index++;
			symbol = SystemTips.GetTipsContent("VIP_Fairy_ChallengeCount", new string[] {null, info.m_nFairyChallengeCount.ToString()});
			strPrivilege += SystemTips.GetTipsContent("VIP_Privilege", new string[] {null, index.ToString(), symbol});
			strPrivilege += "\n";
		}
		//魅力女神VIPBuff提升
		if (info.m_nFairyVipBuff > 0)
		{
			index++;
			symbol = SystemTips.GetTipsContent("VIP_Fairy_VIPBuff", new string[] {null, info.m_nFairyVipBuff.ToString()});
			strPrivilege += SystemTips.GetTipsContent("VIP_Privilege", new string[] {null, index.ToString(), symbol});
			strPrivilege += "\n";
		}
		//商城折扣
		if (info.m_nMallDiscount > 0 && info.m_nMallDiscount < 100)
		{
            index++;
            symbol = SystemTips.GetTipsContent("VIP_Mall_Discount", new string[]{string.Empty, info.m_nMallDiscount.ToString()});
			strPrivilege += SystemTips.GetTipsContent("VIP_Privilege", new string[] {string.Empty, index.ToString(), symbol});
			strPrivilege += "\n";
		}
		//时装币库存
		if (info.m_nStorageCapacity > 0)
		{
			index++;
			symbol = SystemTips.GetTipsContent("VIP_StorageCapacity", new string[] {null, info.m_nStorageCapacity.ToString()});
			strPrivilege += SystemTips.GetTipsContent("VIP_Privilege", new string[] {null, index.ToString(), symbol});
			strPrivilege += "\n";
		}
		//换衣模特要显示标签库存
		if (info.m_nClothGroupCount > 0)
		{
			index++;
			symbol = SystemTips.GetTipsContent("VIP_ClothGroupCount", new string[] {null, info.m_nClothGroupCount.ToString()});
			strPrivilege += SystemTips.GetTipsContent("VIP_Privilege", new string[] {null, index.ToString(), symbol});
			strPrivilege += "\n";
		}
		//星级秀刷新次数
		if (info.m_nStarShowRefreshCount > 0)
		{
			index++;
			symbol = SystemTips.GetTipsContent("VIP_StarShowRefreshCount", new string[] {null, info.m_nStarShowRefreshCount.ToString()});
			strPrivilege += SystemTips.GetTipsContent("VIP_Privilege", new string[] {null, index.ToString(), symbol});
			strPrivilege += "\n";
		}
		//星级秀秀跳舞次数
		if (info.m_nStarShowExecuteCount > 0)
		{
			index++;
			symbol = SystemTips.GetTipsContent("VIP_StarShowExecuteCount", new string[] {null, info.m_nStarShowExecuteCount.ToString()});
			strPrivilege += SystemTips.GetTipsContent("VIP_Privilege", new string[] {null, index.ToString(), symbol});
			strPrivilege += "\n";
		}

		//设置专属特权
		m_lblPrivilege.text = strPrivilege;

		//初始化item
		int nRewardItemCount = info.m_listItem.Count;
		// Money counts as one more slot; m_listItem is read without a null check, so it has to be
		// non-null.
		if (info.m_nMoney > 0)
		{
			nRewardItemCount += 1;
		}
		if (nRewardItemCount > 0)
		{
			m_RewardArea.SetActive(true);
			InitItemList(info.m_listItem, info.m_nMoney);
		}
		else
		{
			// With no items and no money, the whole reward area is hidden.
			m_RewardArea.SetActive(false);
		}
	}
	/// <summary>
	/// 计算Label底部y坐标(与锚点的相对距离)
	/// </summary>
	private static float CalcPosYOfLabelBottom(UILabel lblContent)
	{
		// Splits the text on newlines and counts each segment as ceil(scaled width / lineWidth)
		// lines, then returns the label's y minus that count times the label's y scale, using that
		// scale as the line height.
		float height = 0;
		string str = lblContent.text;
		string[] textSplit = str.Split('\n');
		int RowNum = textSplit.Length;
		for (int i = 0; i < RowNum; i++)
		{
			string strText = textSplit[i];
			Vector2 size = Vector2.zero;
			//原先的字符串为空时,会高度为0,所以应该判断,而后就直接给一行的值
			if (!string.IsNullOrEmpty(strText))
			{
				size = lblContent.font.CalculatePrintedSize(strText, lblContent.supportEncoding, lblContent.symbolStyle);
			}
			else
			{
				// A segment that is empty, including the one after a trailing newline, counts as
				// one line.
				size = Vector2.one;
			}
			// This is ceiling division; for example, a scaled width of 300 with a lineWidth of 200
			// gives 1.5 and so 2 lines, while exactly 400 gives 2.
			int lineSplitNum = ((size.x * lblContent.cachedTransform.localScale.x) % lblContent.lineWidth == 0) ? ((int)((size.x * lblContent.cachedTransform.localScale.x) / lblContent.lineWidth)) : ((int)((size.x * lblContent.cachedTransform.localScale.x) / lblContent.lineWidth) + 1);
			height += lineSplitNum;
		}
		return lblContent.cachedTransform.localPosition.y - height * lblContent.cachedTransform.localScale.y;
	}
	/// <summary>
	/// 初始化物品列表
	/// </summary>
	/// <param name="itemList"></param>
	private void InitItemList(List<RewardItemElem> itemList, int money)
	{
		if (m_ItemCache == null)
		{
			//初始化缓存空间
			m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_ItemPrefab, m_RewardsGrid);
		}
		// Frees the previous level's items so they can be reused before this level occupies them.
		m_ItemCache.ResetCache();
		for (int itemIndex = 0; itemIndex < itemList.Count; itemIndex++)
		{
			GlobUI_GoodsItem goodsItem = m_ItemCache.OccupyItem();
			if (goodsItem != null)
			{
				//设置gobueItem
				goodsItem.InitGlobItem(itemList[itemIndex].m_nItemID, itemList[itemIndex].m_nCount, itemList[itemIndex].m_nMatune);
			}
		}
		// The money slot always comes after the listed items.
		if (money != 0)
		{
			GlobUI_GoodsItem goodsItem = m_ItemCache.OccupyItem();
			if (goodsItem != null)
			{
				goodsItem.InitMoney(money);
			}
		}
	}
	/// <summary>
	/// 计算Grid所在区域的高度
	/// </summary>
	/// <param name="grid"></param>
	/// <param name="itemCount"></param>
	/// <returns></returns>
	private float CalcGridHeight(UISimpleGrid grid, int itemCount)
	{
		// A grid without a per-line limit lays all its items in one row.
		if (grid.MaxPerLine <= 0)
		{
			// With no per-line limit, every item sits on one row, and an empty grid has no height.
			return itemCount > 0 ? grid.CellHeight : 0f;
		}
		// This is ceil(itemCount / MaxPerLine) rows; for example, 7 items at 5 per line gives 1 +
		// 1 = 2 rows, and 0 items gives 0.
		int line = ((itemCount % grid.MaxPerLine) == 0) ? 0 : 1;
		line += (itemCount / grid.MaxPerLine);//所占的行数
		return line * grid.CellHeight;//计算所占高度
	}
	/// <summary>
	/// 设置奖品区域位置
	/// </summary>
	/// <param name="dailyRewardsCount"></param>
	private void SetRewardYPosition(int dailyRewardsCount)
	{
		// With no privilege area set, neither area is moved.
		if (m_PrivilegeArea != null)
		{
			// The daily area is placed at the privilege label's bottom, moved into the parent space
			// by the privilege area's offset, minus the spacing gap. The reward area sits below the
			// daily-reward grid.
			float newPosY = m_PrivilegeArea.localPosition.y + CalcPosYOfLabelBottom(m_lblPrivilege) - m_SpaceHeight;
			if (m_DailyRewardArea != null)
			{
				Vector3 vecPos = m_DailyRewardArea.transform.localPosition;
			    vecPos.y = newPosY;
				m_DailyRewardArea.transform.localPosition = vecPos;
			}
			if (m_RewardArea != null)
			{
				Vector3 vecPos = m_RewardArea.transform.localPosition;
			    vecPos.y = newPosY;
				if (m_DailyRewardGrid != null)
				{
					// The height comes from the daily reward count that was passed in, so an empty
					// list adds no gap.
					vecPos.y -= CalcGridHeight(m_DailyRewardGrid, dailyRewardsCount);
				}
				m_RewardArea.transform.localPosition = vecPos;
			}
		}
	}
	/// <summary>
	/// 设置Vip每日特权
	/// </summary>
	/// <param name="info"></param>
	private void SetVipDailyReward(CVIPPrivilegeInfo info)
	{
		if (info != null)
		{
			// The first daily line is always shown, and the bound-currency line is added only when
			// m_nBindMB is positive.
			int index = 1;
			//设置每日特权标题
            m_DailyRewardTitle.text = SystemTips.GetTipsContent("VIP_DailyRewardTitle", new string[]{string.Empty, info.m_nLevel.ToString()});
			//每日特权内容
			if (m_DailyRewardContent != null)
			{
				StringBuilder sb = new StringBuilder(SystemTips.GetTipsContent("VIP_FirstDailyReward", new string[] {string.Empty, index.ToString()}));
				if (info.m_nBindMB > 0)
				{
					index++;
					sb.Append("\n");
					sb.Append(SystemTips.GetTipsContent("VIP_SecondDailyReward", new string[] {string.Empty, index.ToString(), info.m_nBindMB.ToString()}));
				}
				if (info.m_DailyRewards != null && info.m_DailyRewards.Count > 0)
				{
					m_DailyRewardContent.text = sb.ToString();
					//添加每日特权奖品
					if (m_DailyRewardGrid != null)
					{
						GameObject itemObj = null;
						List<RewardItemElem>dailyRewardsList= info.m_DailyRewards;
						for (int i = 0, listCount = dailyRewardsList.Count; i < listCount;i++ )
						{
							RewardItemElem reward = dailyRewardsList[i];
							if (reward != null)
							{
								// Daily items are new objects on each call and are not pooled;
								// ClearData destroys them.
								itemObj = (GameObject)Instantiate(m_ItemPrefab, m_ItemPrefab.transform.position, m_ItemPrefab.transform.rotation);
								if (itemObj != null)
								{
									GlobUI_GoodsItem globItem = itemObj.GetComponent<GlobUI_GoodsItem>();
									if (globItem != null)
									{
										// The item is placed in the grid with the fixed offset,
										// then its font is set and it is filled in.
										m_DailyRewardGrid.AddItemToGrid(itemObj, m_DailyGridOffset);
										//初始化item
										GlobalFunc.SetFont(globItem.gameObject);
										globItem.InitGlobItem(reward.m_nItemID, reward.m_nCount, reward.m_nMatune);
									}
									else
									{
										// A prefab copy without a GlobUI_GoodsItem component is
										// destroyed instead of being added.
										Destroy(itemObj);
									}
								}
							}
							else
							{
								Debug.LogError("VIPUI_InfoItem SetVipDailyReward failed.RewardItemElem can not be null.");
							}
						}
						// The grid is shown again, because a level without daily rewards may have
						// hidden it.
						m_DailyRewardGrid.gameObject.SetActive(true);
					}
				}
				else
				{
					// Without daily rewards, a trailing newline is added to the content and the
					// grid is hidden.
					sb.Append("\n");
					m_DailyRewardContent.text = sb.ToString();
					if (m_DailyRewardGrid != null)
					{
						//每日码特权的奖励0时不显示
						m_DailyRewardGrid.gameObject.SetActive(false);
					}
				}
			}
		}
		else
		{
			Debug.LogError("function SetVipDailyReward's parameter is null.");
		}
	}
}
