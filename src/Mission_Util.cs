/*
 * Builds the player-facing progress text for quest completion conditions. GetCompleteString reads
 * a condition's type and hands it to the matching formatter, or to the condition's own
 * GetCompleteString when no formatter matches. Compound formatters loop over their child
 * conditions and write each item as name, current count and required count. They join the items
 * with the cs_End separator and pass the result to GetFixedString, which puts a heading line above
 * it and trims the trailing separator. Counts come from the main player's inventory, from the
 * quest's recorded progress through QuestItem.GetTargetTimes, or from live data such as the friend
 * list and the fashion value.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using PrideLor.Client.Data.Quest;
using PrideLor.Client.Network.Item;

using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Friend;

using PrideLor.Client.Data.Scene;
using PrideLor.Client.Network.Quest;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Network.Music;
using PrideLor.Client.Logic.Role;

public class Mission_Util{

	public Mission_Util ()
	{
	}
	
	/// <summary>
	/// Returns how many of the required item the player counts as holding. The inventory lookup by
	/// item ID runs first, but its result is ignored when the quest is already claimable or
	/// claimed. A missing item gives 0.
	/// </summary>
	public static uint GetItemCount(PlayerItem roleItem, QuestCompleteItem item,QuestItem questItem)
	{
		
		uint haveItemNum = 0;
		CItemBase useritem = roleItem.GetItemByType(item.Item.ItemID);
		// Once the condition is met, report exactly the required quantity so the text reads as
		// complete, whatever the inventory now holds. For example, with 5 required and 2 left in
		// the bag, it still shows 5/5.
		if (questItem.m_nState == (byte)QuestState.QuestState_Claimable || questItem.m_nState == (byte)QuestState.QuestState_Claimed)
		{
			haveItemNum = item.Item.QuantityRequired;
		}
		else
		{
			if (useritem != null)
			{
				if (useritem.IsEquip())
				{
					// Equipment counts only while m_nMatune is 0 or below; otherwise it
					// contributes 0 no matter how many are held.
					if (useritem.m_nMatune <= 0)
					{
						haveItemNum = useritem.Count;
					}
					else
					{
						haveItemNum = 0;
					}
				}
				else
				{
					haveItemNum = useritem.Count;	
				}
			}

		}
		
		return haveItemNum;
	}
        
	/// <summary>
	/// Produces "head\nbody". TrimEnd treats end as a set of characters, so it strips every
	/// trailing character found in end, not one exact copy of the separator string.
	/// </summary>
	public static string GetFixedString(string head, System.Text.StringBuilder sbDesc, string end)
	{
		StringBuilder completeDesc = new StringBuilder("");
		completeDesc.Append(head);
		completeDesc.Append("\n");
		completeDesc.Append(sbDesc.ToString().TrimEnd(end.ToCharArray()));
		
		return completeDesc.ToString();
	}
	
	/// <summary>
	/// Dispatches on CompleteType. Each branch casts with 'as', so the formatter receives the
	/// subtype that the type code names. Any type not listed falls through to the condition's own
	/// formatting.
	/// </summary>
	public static string GetCompleteString(IQuestComplete comp, QuestItem questItem)
	{
		string rtCompDesc = null;
		Quest_Complete_Type type = comp.CompleteType;
        if( Quest_Complete_Type.Quest_Complete_FriendCount == type )
        {
			rtCompDesc = QuestCompleteFriendCountDesc(comp as QuestCompleteFriendCount);
		}
		else if (Quest_Complete_Type.Quest_Complete_HasItems == type )
		{
			rtCompDesc = Quest_Complete_HasItemsDesc(comp as QuestCompleteHasItems,questItem );
		}
		else if (Quest_Complete_Type.Quest_Complete_UseCloth == type )
		{
			rtCompDesc = Quest_Complete_UseClothDesc(comp as QuestCompleteUseCloth,questItem);
		}
		else if (Quest_Complete_Type.Quest_Complete_UseItem == type )
		{
			rtCompDesc = Quest_Complete_UseItemDesc(comp as QuestCompleteUseItem,questItem);
		}
		else if (Quest_Complete_Type.Quest_Complete_ObtainItem == type )
		{
			rtCompDesc = Quest_Complete_ObtainItemDesc(comp as QuestCompleteObtainItem);
		}
		else if (Quest_Complete_Type.Quest_Complete_UseMusic == type )
		{
			rtCompDesc = Quest_Complete_UseMusicDesc(comp as QuestCompleteUseMusic,questItem );
		}
		else if (Quest_Complete_Type.Music_Complete_Scene == type )
		{
			rtCompDesc = Music_Complete_SceneDesc(comp as MusicCompleteScene);
		}
		else if (Quest_Complete_Type.Quest_Complete_Item == type )
		{
			rtCompDesc = Quest_Complete_ItemDesc(comp as QuestCompleteItem,questItem );
		}
		else if (Quest_Complete_Type.FashionValue == type )
		{
			rtCompDesc = Quest_Complete_FashionValueDesc(comp as QuestCompleteFashionValue);
		}
		else 
		{
			rtCompDesc = comp.GetCompleteString(questItem );
		}
		
		return rtCompDesc;
	}
	/// <summary>
	/// Shows the current size of FriendData.m_FriendList against the required friend count.
	/// </summary>
	public static string QuestCompleteFriendCountDesc(QuestCompleteFriendCount comp)
	{
		return string.Format(CompleteString.Instance.cs_FriendCount, FriendData.m_FriendList.Count, comp.FriendCount);
	}
	/// <summary>
	/// Needs the main player and its inventory; without them it logs an error and returns an empty
	/// string.
	/// </summary>
	public static string Quest_Complete_HasItemsDesc(QuestCompleteHasItems gtQCUC,QuestItem questItem)
	{
		PlayerBase main = CommonLogicData.MainPlayer;
		if (main == null || main.RoleItem == null)
		{
			Debug.LogError("GetCompleteString NewPlayer == null || NewPlayer.RoleItem == null");
			return string.Empty;
		}
		StringBuilder sbDesc = new StringBuilder(128);
		int itemCount = gtQCUC.Items.Count;
		IQuestComplete comp = null;
		QuestCompleteItem itemInfo = null;
		for (int i = 0; i < itemCount; i++)
		{
			comp = gtQCUC.Items[i];
			if (comp != null)
			{
			    // Only item entries are described; any other child condition is skipped silently,
			    // so a list with no item entries yields just the heading.
			    if (comp.CompleteType != Quest_Complete_Type.Quest_Complete_Item)
				{
					continue;
				}
				
				itemInfo = comp as QuestCompleteItem;
				if (itemInfo != null)
				{
					// Goes through GetItemCount, so a claimable or claimed quest shows the full
					// required amount.
					uint itemCount2 = GetItemCount(main.RoleItem, itemInfo,questItem);
					sbDesc.Append(Quest_Complete_ItemCountDesc(itemInfo, itemCount2));
					sbDesc.Append(CompleteString.Instance.cs_End);
				}
			}
			else
			{
				Debug.LogError("Quest_Complete_HasItems GetCompleteString failed.IQuestComplete can not be null.");
			}
		}
	
		// Trims the cs_End that follows the last item.
		return GetFixedString(CompleteString.Instance.cs_HasItems,sbDesc, CompleteString.Instance.cs_End);
	}
	
	/// <summary>
	/// Same flow as Quest_Complete_HasItemsDesc, including the inventory-based counts, but with the
	/// cs_UseCloth heading.
	/// </summary>
	public static string Quest_Complete_UseClothDesc(QuestCompleteUseCloth gtQCUC,QuestItem questItem)
	{
		PlayerBase main = CommonLogicData.MainPlayer;
		if (main == null || main.RoleItem == null)
		{
			Debug.LogError("GetCompleteString NewPlayer == null || NewPlayer.RoleItem == null");
			return string.Empty;
		}
		StringBuilder sbDesc = new StringBuilder(128);
		int itemCount = gtQCUC.Items.Count;
		for (int i = 0; i < itemCount; i++)
		{
			IQuestComplete comp = gtQCUC.Items[i];
			if (comp != null)
			{
			    if (comp.CompleteType != Quest_Complete_Type.Quest_Complete_Item)
				{
					continue;
				}
				
				QuestCompleteItem itemInfo = comp as QuestCompleteItem;
				if (itemInfo != null)
				{
					uint itemCount2 = GetItemCount(main.RoleItem, itemInfo,questItem);
					sbDesc.Append(Quest_Complete_ItemCountDesc(itemInfo, itemCount2));
					sbDesc.Append(CompleteString.Instance.cs_End);
				}
			}
			else
			{
				Debug.LogError("QuestCompleteUseCloth GetCompleteString failed.IQuestComplete can not be null.");
			}
		}
	
		return GetFixedString(CompleteString.Instance.cs_UseCloth, sbDesc, CompleteString.Instance.cs_End);
	}
	
	/// <summary>
	/// Counts here come from the quest's recorded progress via Quest_Complete_ItemDesc, not from
	/// the inventory, and no main player is needed.
	/// </summary>
	public static string Quest_Complete_UseItemDesc(QuestCompleteUseItem gtQCUI,QuestItem questItem)
	{
		int itemCount = gtQCUI.Items.Count;
		StringBuilder sbDesc = new StringBuilder(128);
		QuestCompleteItem itemInfo = null;
		for (int i = 0; i < itemCount; i++)
		{
			// Each entry must be a QuestCompleteItem: the explicit cast throws on any other type,
			// while null entries are logged and skipped.
			itemInfo = (QuestCompleteItem)gtQCUI.Items[ i ];

			if (itemInfo != null)
			{
				sbDesc.Append(Quest_Complete_ItemDesc(itemInfo,questItem));
				sbDesc.Append(CompleteString.Instance.cs_End);
			}
			else
			{
				Debug.LogError("Quest GetCompleteString failed.IQuestComplete can not be null.");
			}
		}
		return GetFixedString(CompleteString.Instance.cs_UseItem, sbDesc, CompleteString.Instance.cs_End);
	}

	
	/// <summary>
	/// Unlike the other item formatters, this one ignores the quest state and asks the inventory
	/// for the total count of the item ID through GetAllItemTotalCount.
	/// </summary>
	public static string Quest_Complete_ObtainItemDesc(QuestCompleteObtainItem gtQCOI)
	{
		PlayerBase main = CommonLogicData.MainPlayer;
		if (main == null || main.RoleItem == null)
		{
			Debug.LogError("GetCompleteString NewPlayer == null || NewPlayer.RoleItem == null");
			return string.Empty;
		}
		
		StringBuilder sbDesc = new StringBuilder(128);
		int itemCount = gtQCOI.Items.Count;
		IQuestComplete comp = null;
		for (int i = 0; i < itemCount; i++)
		{
			comp = gtQCOI.Items[i];
			if (comp != null)
			{
			    if (comp.CompleteType != Quest_Complete_Type.Quest_Complete_Item)
				{
					continue;
				}
				
				QuestCompleteItem itemInfo = comp as QuestCompleteItem;
				if (itemInfo != null)
				{
					uint itemCount2 = main.RoleItem.GetAllItemTotalCount(itemInfo.Item.ItemID);
					sbDesc.Append(Quest_Complete_ItemCountDesc(itemInfo, itemCount2));
					sbDesc.Append(CompleteString.Instance.cs_End);
				}
			}
			else
			{
				Debug.LogError("QuestCompleteObtainItem GetCompleteString failed.IQuestComplete can not be null.");
			}
		}
	
		return GetFixedString(CompleteString.Instance.cs_ObtainItem, sbDesc, CompleteString.Instance.cs_End);
	}
	
	/// <summary>
	/// Writes one numbered block per song, such as "(1)…" and "(2)…". Each block holds cs_MusicPre,
	/// then the song's sub-conditions, then a cs_MusicName line with the song name and play
	/// progress. Blocks are separated by cs_EndAll.
	/// </summary>
	public static string Quest_Complete_UseMusicDesc(QuestCompleteUseMusic gtQCM, QuestItem questItem )
	{
		int musicIndex = 1;
		StringBuilder sbDesc = new StringBuilder(128);
		foreach (KeyValuePair<ushort, CompleteMusicInfo> kVal in gtQCM.MusicList)
		{
			StringBuilder sbMusic = new StringBuilder(32);
			string strMusicName = string.Empty;
			CMusicInfo musicInfo = CMusicInfoManager.MusicDataMgr.GetMusicByID(kVal.Value.MusicID);
			// A music ID with no entry in the music table is shown as cs_MusicAny.
			if (musicInfo == null)
			{
				strMusicName =  CompleteString.Instance.cs_MusicAny;
			}
			else
			{
				strMusicName = musicInfo.m_strMusicName;
			}
			
			sbMusic.Append(CompleteString.Instance.cs_MusicPre);
			// Sub-conditions are formatted through GetCompleteString, so any condition type can
			// nest here, including another music condition.
			foreach (KeyValuePair<Quest_Complete_Type, IQuestComplete > kCVal in kVal.Value.MusicQuest)
			{
				sbMusic.Append(GetCompleteString(kCVal.Value, questItem));
				sbMusic.Append(CompleteString.Instance.cs_End);
			}
			
			string musicDesc = sbMusic.ToString();
			// Drops the cs_End left after the last sub-condition before the song name is added.
			musicDesc = musicDesc.TrimEnd(CompleteString.Instance.cs_End.ToCharArray());
			
			// The progress is the quest's recorded count for this music ID, shown against the
			// song's CompleteCount.
			musicDesc += string.Format(CompleteString.Instance.cs_MusicName, strMusicName, questItem.GetTargetTimes(kVal.Value.MusicID),kVal.Value.CompleteCount);
			sbDesc.Append("(");
			// The post-increment numbers the songs from 1 in the dictionary's enumeration order.
			sbDesc.Append(musicIndex++);
			sbDesc.Append(")");
			sbDesc.Append(musicDesc);
			sbDesc.Append(CompleteString.Instance.cs_EndAll);
		}
		// Trims the final cs_EndAll rather than cs_End, because blocks are joined with cs_EndAll.
		return GetFixedString(CompleteString.Instance.cs_UseMusic, sbDesc, CompleteString.Instance.cs_EndAll);
	}
	
	/// <summary>
	/// The scene ID is narrowed to byte before lookup; an unknown scene formats with an empty name.
	/// </summary>
	public static string Music_Complete_SceneDesc(MusicCompleteScene gtMCS)
	{
		string sceneName = string.Empty;
		CSceneInfo sceneInfo = SceneDataMgr.GetSceneByID((byte)gtMCS.SceneID);
		if (sceneInfo != null)
		{
			sceneName = sceneInfo.m_strSceneName;
		}
		
		return string.Format(CompleteString.Instance.cs_MusicScene, sceneName);
	}
	
	/// <summary>
	/// Formats name, recorded quest progress and required quantity. An unknown item ID returns an
	/// empty string, and the callers still append cs_End after it.
	/// </summary>
	public static string Quest_Complete_ItemDesc(QuestCompleteItem gtQCI,QuestItem questItem )
	{
		CItemInfo itemInfo = ItemDataMgr.GetByID(gtQCI.Item.ItemID);
		if (itemInfo != null)
		{
			uint curValue = questItem.GetTargetTimes(gtQCI.Item.ItemID);
			return string.Format(CompleteString.Instance.cs_Item, itemInfo.m_strName, curValue, gtQCI.Item.QuantityRequired);
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Same layout as Quest_Complete_ItemDesc, but the current count is supplied by the caller
	/// instead of read from the quest.
	/// </summary>
	public static string Quest_Complete_ItemCountDesc(QuestCompleteItem gtQCI, uint itemCount)
	{
		CItemInfo itemInfo = ItemDataMgr.GetByID(gtQCI.Item.ItemID);
		if (itemInfo != null)
		{
			return string.Format(CompleteString.Instance.cs_Item, itemInfo.m_strName, itemCount, gtQCI.Item.QuantityRequired);
		}
		
		return string.Empty;
	}
	/// <summary>
	/// Uses 0 as the fashion value when there is no main player or attribute object, then lets the
	/// condition format itself with that value.
	/// </summary>
	public static string Quest_Complete_FashionValueDesc(QuestCompleteFashionValue comp)
	{
		PlayerBase main = MainPlayer();
		uint value = 0;
		 if (main != null && main.RoleAttr != null)
		{
			value = main.RoleAttr.FashionValue;
		}
		return comp.GetCompleteStringEx(value);
	}
	/// <summary>
	/// Thin accessor for CommonLogicData.MainPlayer; it may return null.
	/// </summary>
	public static PlayerBase MainPlayer()
	{
		PlayerBase main = CommonLogicData.MainPlayer;
		
		return main;
	}
}
