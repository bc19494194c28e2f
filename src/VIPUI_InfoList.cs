using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network.VIP;
using UnityEngine;
/// <summary>
/// VIP信息列表
/// </summary>
public class VIPUI_InfoList : MonoBehaviour
{
	/// <summary>
	/// VIP控件
	/// </summary>
	[SerializeField]
	private UIDraggablePanel m_VIPPanel;

	/// <summary>
	/// 每日奖励控件
	/// </summary>
	[SerializeField]
	private UIDraggablePanel m_DailyRewardPanel;

	/// <summary>
	/// 朝左按钮
	/// </summary>
	[SerializeField]
	private UIImageButton m_btnLeft;
	/// <summary>
	/// 朝右按钮
	/// </summary>
	[SerializeField]
	private UIImageButton m_btnRight;
	/// <summary>
	/// vip信息item
	/// </summary>
	[SerializeField]
	private VIPUI_InfoItem m_InfoItem;
	/// <summary>
	/// 加载中
	/// </summary>
	[SerializeField]
	private GameObject m_Loading;
	/// <summary>
	/// 反转的特效
	/// </summary>
	[SerializeField]
	private PlayMakerFSM m_FlipEffect;
	/// <summary>
	/// 显示vip等级
	/// </summary>
	private ushort m_nShowIndex = 0;
	/// <summary>
	/// vip等级页数
	/// </summary>
	private int m_nPageCount = 0;

	/// <summary>
	/// 初始化VIP信息列表
	/// </summary>
	public void InitVIPInfoList()
	{
		// Pages are levels 1 to the count of privilege entries.
		m_nPageCount = VIPData.Instance.VIPPrivilegeData.Count;

		// The player's own level is the first page shown, clamped into 1..m_nPageCount.
		m_nShowIndex = VIPData.Instance.VIPInfo.m_nLevel;
		if (m_nShowIndex < 1)
		{
			m_nShowIndex = 1;
		}
		else if (m_nShowIndex > m_nPageCount)
		{
			m_nShowIndex = (ushort)m_nPageCount;
		}

		ShowVipPrivilege();
	}
	/// <summary>
	/// 清除数据
	/// </summary>
	public void ClearData()
	{
		m_InfoItem.ClearData();
	}
	/// <summary>
	/// 显示vip
	/// </summary>
	private void ShowVipPrivilege()
	{
		// The rebuild below is synchronous, so the loading marker stays on only for the length of
		// this call.
		m_Loading.SetActive(true);
		m_VIPPanel.ResetPosition();
		m_DailyRewardPanel.ResetPosition();
		// Hiding the arrows at the first and last page is what keeps m_nShowIndex within
		// 1..m_nPageCount when the click handlers change it.
		m_btnLeft.gameObject.SetActive(m_nShowIndex > 1);
		m_btnRight.gameObject.SetActive(m_nShowIndex < m_nPageCount);

		CVIPPrivilegeInfo info = VIPData.Instance.GetVIPPrivilegeInfoByLevel(m_nShowIndex);
		m_InfoItem.InitVipPrivilegeInfo(info);
		m_Loading.SetActive(false);
	}
    
	/// <summary>
	/// 点击查看上一级特权
	/// </summary>
	private void OnClick_LeftInfo()
	{
		m_nShowIndex--;
		m_FlipEffect.SendEvent("FlipLeft");
		ShowVipPrivilege();
	}
	/// <summary>
	/// 点击查看下一级特权
	/// </summary>
	private void OnClick_RightInfo()
	{
		m_nShowIndex++;
		m_FlipEffect.SendEvent("FlipEffect");
		ShowVipPrivilege();
	}
}
