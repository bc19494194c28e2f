/*
 * Fills the red envelope page with start and end dates, title, content and one reward line per
 * element, placing the reward label just below the wrapped content. The recharge button shows only
 * when the recharge function switch is on and charging is open. If the info is missing it logs an
 * error but still updates the button and resets the scroll panel.
 */
using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Logic.Activity;

public class ActivityUI_RedEnvelopeControl : MonoBehaviour 
{
	[SerializeField]
	UILabel m_ActiveTime;
	[SerializeField]
	UILabel m_ActiveTitle;
	[SerializeField]
	UILabel m_ActiveContent;
	[SerializeField]
	UILabel m_ActiveReward;
	[SerializeField]
	UIDraggablePanel m_RewardPanel;
	[SerializeField]
	GameObject m_RechargeBtn;			//充值按钮

	Vector3 m_ItemRewardPos = Vector3.zero;
	
	public void InitRedEnvelope()
	{
		DanceGroupRedEnvelopeInfo info = AllActivityData.m_RedEnvelopeInfo;
		if ( info != null )
		{
			//初始化各项数据
			m_ActiveTime.text = SystemTips.GetTipsContent( "ChargeReward_AcitveTime"
			                                              , null
			                                              , CommonFunc.GetDateTimeByInt32From1970( ( int )info.m_nStartTime ).ToString( "yyyy-MM-dd" )
			                                              , CommonFunc.GetDateTimeByInt32From1970( ( int )info.m_nEndTime ).ToString( "yyyy-MM-dd" ) );
			m_ActiveTitle.text = info.m_Title;
			m_ActiveContent.text = info.m_Content;
			
			// Must follow setting the content text, since the offset is measured from it.
			SetOrgPosition();
			
			System.Text.StringBuilder sbuilder = new System.Text.StringBuilder();
			// Each reward line ends with a newline, including the last.
			for ( int i = 0; i < info.m_ListRedEnvelopeElem.Count; ++i )
			{				
				sbuilder.Append( ParseRedEnvelopeReward( info.m_ListRedEnvelopeElem[ i ] ) );
				sbuilder.Append( "\n" );
			}
			
			m_ActiveReward.text = sbuilder.ToString();
			m_ActiveReward.cachedTransform.localPosition = m_ItemRewardPos;
		}
		else
		{
			Debug.LogError( "RedEnvelopeInfo is null" );
		}

		if ( m_RechargeBtn != null )
		{
			m_RechargeBtn.SetActive( SystemManager.SysMgr.GetFunctionState( FunctionSwitch.Recharge ) && SystemSetting.IsOpenCharge() );
		}
		
		m_RewardPanel.ResetPosition();
	}
	
	//设置活动名称偏移量
	private void SetOrgPosition()
	{
		int line = 0;
		string str = m_ActiveContent.text;
		string[] strList = str.Split( '\n' );
		int strListLength = strList.Length;	
		for ( int k = 0; k < strListLength; ++k )
		{
			string childStr = strList[ k ];			
			Vector2 size = Vector2.zero;
			
			if ( !string.IsNullOrEmpty( childStr ) )
			{
				size = m_ActiveContent.font.CalculatePrintedSize( childStr, m_ActiveContent.supportEncoding, m_ActiveContent.symbolStyle );
			}
			else
			{
				size = Vector2.one;
			}
			
			// Same wrapped-line estimate as the plain-text page: a segment with scaled width 450
			// and lineWidth 150 is exactly 3 lines, and 451 makes 4.
			int lineCount = ( size.x * m_ActiveContent.cachedTransform.localScale.x % m_ActiveContent.lineWidth ) == 0 ? 
				(int)( size.x * m_ActiveContent.cachedTransform.localScale.x / m_ActiveContent.lineWidth ) :
					(int)( size.x * m_ActiveContent.cachedTransform.localScale.x / m_ActiveContent.lineWidth ) + 1;
			
			line += lineCount;
		}
		//在父节点划分后，设置所有坐标点为真正位置
		float childPosition = ( m_ActiveContent.cachedTransform.localPosition.y - line * m_ActiveContent.cachedTransform.localScale.y );
		m_ItemRewardPos = new Vector3( 0, childPosition - 30.0f, 0 );
	}
	
	//描述组装
	private string ParseRedEnvelopeReward( RedEnvelopeElem rewardElem )
	{
		string retString = string.Empty;
		string goodName = string.Empty;
		string goodStr = string.Empty;
		// Gold coin, MB and bound MB map to tips keys for the currency name; any other type leaves
		// the key empty.
		Money_Type moneyType = ( Money_Type )( byte )rewardElem.m_MoneyType;
		
		if ( moneyType == Money_Type.GoldCoin )
		{
			goodName = "Goods_Gold";
		}
		else if ( moneyType == Money_Type.MB )
		{
			goodName = "Goods_Mcoin";
		}
		else if ( moneyType == Money_Type.MBbind )
		{
			goodName = "Goods_MbindCoin";
		}
		
		goodStr = rewardElem.m_MoneyCount.ToString() + SystemTips.GetTipsContent( goodName );
		// Formats the RedEnvelope_Reward tip with the real money amount and the count followed by
		// the currency name.
		retString = SystemTips.GetTipsContent( "RedEnvelope_Reward", string.Empty, rewardElem.m_RealMoney.ToString(), goodStr );
		
		return retString;
	}
}
