/*
 * Fills the achievement tab of a player info card: completed count against the total, points, a
 * grid of every achievement, and up to three showcase slots. InitInfo is a coroutine that drives
 * the nested InitList and SetLastAchieve coroutines in turn. It steps each one with MoveNext and
 * yields once per step, so the grid fills before the showcase slots and the work is spread over
 * frames.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Loader;
using PrideLor.Client.Common;
using System.Collections.Generic;
using PrideLor.Client.Data.Achieve;
using PrideLor.Client.Data;

public class InfocardUI_Achieve : MonoBehaviour 
{
    [SerializeField]
    InfocardUI_AchieveList m_AchieveList;
    
    [SerializeField]
    UILabel m_CompleteCount;
    
    [SerializeField]
    UILabel m_CompletePoint;

    [SerializeField]
    GameObject m_LastAchieve1;
    [SerializeField]
    GameObject m_LastAchieve2;
    [SerializeField]
    GameObject m_LastAchieve3;
	
	public IEnumerator InitInfo( PlayerCardInfo info)
	{
		if( info != null) {
			// For example, 12 completed out of 80 gives "12[FFFFFF]/80". The bracket is an NGUI
			// colour code applied to the text after it.
			m_CompleteCount.text = (
				info.m_ListAch.Count.ToString() + "[FFFFFF]/" +
				StaticData.AchieveInfoMgr.m_nCount.ToString()
				);
			m_CompletePoint.text = info.m_nIntegral.ToString();
			IEnumerator itor = null;
			itor = InitList( info.m_ListAch);
			// Each inner step costs exactly one frame. Any value an inner coroutine yields is
			// discarded rather than waited on.
			while(itor.MoveNext())
				yield return null;
			itor = SetLastAchieve( info.m_ListAch);
			while(itor.MoveNext())
				yield return null;
		} else {
			Debug.Log("Init Achieve Info Error: info is null");
		}
	}


	/// <summary>
	/// Hides all three slots, then fills them from the first three entries of achList in list
	/// order. Entries beyond index 2 are looped over but change nothing, and an empty list leaves
	/// all three slots hidden.
	/// </summary>
	private IEnumerator SetLastAchieve(List<uint> achList)
    {
        m_LastAchieve1.SetActive(false);
        m_LastAchieve2.SetActive(false);
        m_LastAchieve3.SetActive(false);

        IEnumerator itor = null;
        for( int i=0; i<achList.Count; ++i) {
            if( i==0) {
                m_LastAchieve1.SetActive(true);
                InfocardUI_AchieveItem item = m_LastAchieve1.GetComponent<InfocardUI_AchieveItem>();
                if( item != null) {
                    // IDs are cast to ushort to match the item's parameter type.
                    itor = item.SetAchieveItemInfo( (ushort)achList[i], true);
                    while(itor.MoveNext())
                        yield return null;
                }
            }
            if( i==1) {
                m_LastAchieve2.SetActive(true);
                InfocardUI_AchieveItem item = m_LastAchieve2.GetComponent<InfocardUI_AchieveItem>();
                if( item != null) {
                    itor = item.SetAchieveItemInfo( (ushort)achList[i], true);
                    while(itor.MoveNext())
                        yield return null;
                }
            }
            if( i==2) {
                m_LastAchieve3.SetActive(true);
                InfocardUI_AchieveItem item = m_LastAchieve3.GetComponent<InfocardUI_AchieveItem>();
                if( item != null) {
                    itor = item.SetAchieveItemInfo( (ushort)achList[i], true);
                    while(itor.MoveNext())
                        yield return null;
                }
            }
        }
    }

	/// <summary>
	/// Gathers every key of the full achievement table as an ushort, in the table's enumeration
	/// order. These keys are passed along with the player's earned IDs so the grid can mark each
	/// achievement.
	/// </summary>
	private IEnumerator InitList(List<uint> achList)
	{
		List<ushort> achieveList = new List<ushort>(); 
		XQHashtable	 allAchieve = StaticData.AchieveInfoMgr.GetAllAchieve();
		foreach( ushort id in allAchieve.Keys) {
			achieveList.Add( id);
		}
		IEnumerator itor = m_AchieveList.InitAchieveItemList( achieveList, achList);
		while(itor.MoveNext())
			yield return null;
	}
}
