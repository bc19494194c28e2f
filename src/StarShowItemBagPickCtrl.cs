/*
 * Sets the pick window's title from the "StarShow_ItemBagPick" tip, filled with the passed data as
 * a string; data that is not a string passes null.
 */
using PrideLor.Client.Data.Tips;
using UnityEngine;

/// <summary>
/// 道具背包选取界面的明星秀标题
/// </summary>
public class StarShowItemBagPickCtrl : ItemBagPickOtherBase
{
	[SerializeField]
	private UILabel m_LblTitle;

	/// <summary>
	/// 显示
	/// </summary>
	/// <param name="data">数据</param>
	public override void OnShow(object data)
	{
		if (m_LblTitle != null)
		{
			m_LblTitle.text = SystemTips.GetTipsContent("StarShow_ItemBagPick", null, data as string);
		}
	}
}
