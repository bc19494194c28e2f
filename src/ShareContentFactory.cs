/*
 * Maps share screens to the text a share posts and to whether sharing is allowed. A lazily created
 * singleton holds one IShareContent per ShareUIFlag, and it is filled with the social, mall and
 * studio providers on first access. Callers go through the static GetShareContent, and flags
 * without an entry fall back to the None provider. The mall and studio providers start from the
 * system's social share text. They swap in their activity's text only when ShareData reports
 * sharing open for their flag and the activity data is loaded.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Share;
using PrideLor.Client.Network.Activity;

public class ShareContentFactory
{
	private Dictionary<ShareUIFlag, IShareContent> m_DicShareContent = new Dictionary<ShareUIFlag, IShareContent>();
	
	private static ShareContentFactory m_ShareContentInstance = null;
	
	public ShareContentFactory(){
		
	}
	
	/// <summary>
	/// Replaces any provider already stored for the flag, so calling AddShare again swaps in fresh
	/// instances instead of adding duplicates.
	/// </summary>
	public void AddShareContent(ShareUIFlag flag,IShareContent content)
	{
		if(!m_DicShareContent.ContainsKey(flag)){
			m_DicShareContent.Add(flag,null);
		}
		m_DicShareContent[flag]=content;
	}
	
	public IShareContent GetContent(ShareUIFlag flag)
	{
		if(m_DicShareContent.ContainsKey(flag)){
			return m_DicShareContent[flag];
		}
		// Unregistered flags get the None provider; this lookup relies on AddShare having
		// registered None.
		return m_DicShareContent[ShareUIFlag.None];
	}
	
	private static ShareContentFactory ShareContentInstance{
		get{
			if(m_ShareContentInstance == null){
				m_ShareContentInstance = new ShareContentFactory();
				// The field is assigned before AddShare runs, so AddShare's own reads of
				// ShareContentInstance reuse this instance instead of recursing.
				AddShare();
			}
			return m_ShareContentInstance;
		}
	}
	
	public static void AddShare()
	{
		ShareContentInstance.AddShareContent(ShareUIFlag.None,new SocialShareContent());
		ShareContentInstance.AddShareContent(ShareUIFlag.Mall,new MallShareContent());
		ShareContentInstance.AddShareContent(ShareUIFlag.Studio,new StudioShareContent());
	}
	
	public static IShareContent GetShareContent(ShareUIFlag flag)
	{
		return ShareContentInstance.GetContent(flag);
	}
}

public class SocialShareContent : IShareContent
{
	public SocialShareContent()
	{
		
	}
	
	public string GetContent()
	{
		return SystemManager.SysMgr.m_strSocialShareText;
	}
	
	public bool CanShare()
	{
		return true;
	}
}

public class MallShareContent : IShareContent
{
	public MallShareContent()
	{
		
	}
	
	public string GetContent()
	{
		string strContent = SystemManager.SysMgr.m_strSocialShareText;
		
		if(CanShare()){
			CMallShareActivityInfo mallInfo = AllActivityData.m_MallShareActivitiInfo;
			if(mallInfo != null)
			{
				strContent = mallInfo.m_MallShareInfo.m_strShareText;
				// The activity text is used as a format string whose {0} receives the comma-joined
				// clothing names from GetCloth.
				strContent = string.Format(strContent,GetCloth());
			}
		}
		
		return strContent;
	}
	
	private string GetCloth()
	{
		// ExData is a '|'-separated list of item ids; for example "101|abc|0|205" yields
		// candidates 101 and 205, because unparsable and zero entries leave t at 0 and are
		// skipped.
		string str = ShareData.ExData;
		
		string[] strItems = str.Split('|');
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		List<string> listItems = new List<string>();
		
		CMallShareActivityInfo mallInfo = AllActivityData.m_MallShareActivitiInfo;
		
		if(strItems.Length > 0)
		{
			uint t = 0;
			for(int i = 0;i < strItems.Length;i++)
			{
				t = 0;
				uint.TryParse(strItems[i],out t);
				if(t != 0)
				{
					CItemInfo curItem = ItemDataMgr.GetByID(t);
					if(curItem != null){
						// Only items whose clothing position the mall activity rewards are named;
						// with no activity data nothing is kept and the result is empty.
						if(mallInfo != null && mallInfo.IsRewardPart(curItem.GetClothPos()) )
							listItems.Add(curItem.m_strName);
					}
				}
			}
			
			for(int i = 0;i < listItems.Count;i++){
				sb.Append(listItems[i]);
				// The localized comma goes between names only, never after the last one.
				if(i+1 != listItems.Count)
					sb.Append(SystemTips.GetTipsContent("All_Comma"));
			}
		}
		
		return sb.ToString();
	}
	public bool CanShare()
	{
		return ShareData.GetShareState(ShareUIFlag.Mall);
	}
}

public class StudioShareContent : IShareContent
{
	public StudioShareContent()
	{
		
	}
	
	public string GetContent()
	{
		string strContent = SystemManager.SysMgr.m_strSocialShareText;
		
		if(CanShare()){
			CStudioShareActivityInfo mallInfo = AllActivityData.m_StudioShareActivitiInfo;
			if(mallInfo != null)
			{
				strContent = mallInfo.m_StudioShareInfo.m_strShareText;
			}
		}
		return strContent;
	}
	
	public bool CanShare()
	{
		return ShareData.GetShareState(ShareUIFlag.Studio);
	}
}
