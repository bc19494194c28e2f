/*
 * Fills one row with the rewarded item and the money type and amount it was equalized into, with
 * the amount cast to int. A missing widget logs an error and leaves that side empty.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Item;

public class RewardEqualize_Item : MonoBehaviour
{
	[SerializeField]
	GlobUI_GoodsItem m_ItemFrom = null;

	[SerializeField]
	GlobUI_GoodsItem m_ItemTo = null;

	public void InitEqualizeItem(EqualizeInfo ei)
	{
		if (m_ItemFrom != null)
		{
			m_ItemFrom.InitGlobItem(ei.m_rewardItem);
		}
		else
		{
			Debug.LogError("RewardEqualize_Item InitEqualizeItem, m_ItemFrom can not be null.");
		}

		if (m_ItemTo != null)
		{
			m_ItemTo.InitGlobItem(ei.m_eMoneyType, (int)ei.m_nValue);
		}
		else
		{
			Debug.LogError("RewardEqualize_Item InitEqualizeItem, m_ItemTo can not be null.");
		}
	}
}
