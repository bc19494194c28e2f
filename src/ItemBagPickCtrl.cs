/*
 * Runs the item-bag picking window. Showing the window starts a named Init coroutine. Init first
 * shows the extra panels that belong to the calling UI, then steps through the grid's build, and
 * sets ReadyShow when the build is done. Hiding the window stops Init, hides the grid and destroys
 * every extra panel, including panels that were never shown.
 */
using System.Collections;
using PrideLor.Client.Common;
using UnityEngine;

public class ItemBagPickCtrl : UIWnd
{
	[SerializeField]
	private UIItemBagPickGrid_ItemCtrl m_ItemBagGrid;

	[SerializeField]
	private ItemBagPickOtherMgr[] m_Other;

	/// <summary>
	/// UI类型--道具背包选取界面
	/// </summary>
	public override UIFlag UIID
	{
		get { return UIFlag.ui_itembagpick; }
	}

	/// <summary>
	/// 界面显示
	/// </summary>
	/// <param name="wndData">The wnd data.</param>
	public override void OnShowWnd(WndData wndData)
	{
		// With no extra data, nothing is built and ReadyShow is left unchanged.
		if (wndData != null && wndData.ExData != null)
		{
			// Started by name so that OnHideWnd can stop it with StopCoroutine("Init").
			StartCoroutine("Init", wndData.ExData);
		}
	}

	/// <summary>
	/// 界面隐藏
	/// </summary>
	public override void OnHideWnd()
	{
		StopCoroutine("Init");

		m_ItemBagGrid.HideGrid();
		if (m_Other != null)
		{
			ItemBagPickOtherMgr other = null;
			for (int i = 0; i < m_Other.Length; ++i)
			{
				other = m_Other[i];
				if (other != null)
				{
					other.Destroy();
				}
			}
		}
	}

	/// <summary>
	/// 初始化
	/// </summary>
	/// <param name="obj">The object.</param>
	/// <returns></returns>
	private IEnumerator Init(object obj)
	{
		//初始化道具背包界面
		ItemBagPickParam param = obj as ItemBagPickParam;
		// If the data is of another type, Init ends without building anything or setting
		// ReadyShow.
		if (param != null)
		{
			//创建其它内容
			BuildOther(param.m_UIFrom, param.m_OtherData);

			//创建道具
			IEnumerator itor = m_ItemBagGrid.InitPickGrid(param);
			// Advances the grid's iterator by hand, waiting one frame per step.
			while (itor.MoveNext())
			{
				yield return null;
			}
			ReadyShow = true;
		}
	}

	/// <summary>
	/// 创建从属于其它界面的内容
	/// </summary>
	/// <param name="uiFrom">UI来源类型</param>
	/// <param name="data">数据</param>
	private void BuildOther(UIFlag uiFrom, object data)
	{
		if (m_Other != null)
		{
			ItemBagPickOtherMgr other = null;
			for (int i = 0; i < m_Other.Length; ++i)
			{
				other = m_Other[i];
				// Several panels can match the same source UI, and each of them is shown with the
				// same data.
				if (other != null && other.IsCurUI(uiFrom))
				{
					other.Show(data);
				}
			}
		}
	}

	/// <summary>
	/// 点击返回按钮
	/// </summary>
	void OnClickReturn()
	{
		UIMgr.CloseUI(this);
	}


}
