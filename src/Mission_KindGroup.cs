/*
 * Indexes a fixed set of serialized kind tab nodes by their KindType and drives them by kind.
 * InitKindGroup must run first, since every other lookup uses the map it fills. CreateKinds then
 * names the tabs and keeps the kind order that CheckKindNodeInView compares against the scroll
 * window.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic.Quest;

public class Mission_KindGroup : MonoBehaviour
{
	[SerializeField]
	Mission_KindNode[]		m_KindNodes;
	
	[SerializeField]
	UIScrollOnCenter		m_ScrollOnCenter;
	
	List<QuestData.EKindType>	m_ListKind;
	
	Dictionary<QuestData.EKindType, Mission_KindNode> m_DicID2Node 
        = new Dictionary<QuestData.EKindType,Mission_KindNode>();
	
	
	public int CheckKindNodeInView(QuestData.EKindType eKind)
	{
        if (m_ListKind == null)
        {
            Debug.LogError("[Error] Mission KindGroup Kind List == null");
            return 3;
        }

		// The visible window is [CurIndex, CurIndex + ActiveCount). With CurIndex 2 and
		// ActiveCount 3, index 1 gives 1, index 5 gives 2, and indices 2 to 4 give 0. A kind
		// missing from the list has index -1.
		int nInLeft = m_ScrollOnCenter.CurIndex;
		int nInRight = nInLeft + m_ScrollOnCenter.ActiveCount;
		int nIndex = m_ListKind.IndexOf(eKind);
		
		if (nIndex < nInLeft)
			return 1;	// 前面
		if (nIndex >= nInRight)
			return 2;	// 后面
		
		return 0;
	}

    public Mission_KindNode GetKindNode(QuestData.EKindType eKindType)
	{
		if (m_DicID2Node.ContainsKey(eKindType) == false)
        {
            Debug.LogError("[Error] Kinds No Key " + eKindType);
            return null;
        }
		return m_DicID2Node[eKindType];
	}


    public void RefreshKindState(QuestData.EKindType eKind, bool isEnable, bool hasMissionFinish)
	{
		if (m_DicID2Node.ContainsKey(eKind) == false)
        {
            Debug.LogError("[Error] RefreshKindState No Key " + eKind);
            return;
        }
		
		m_DicID2Node[eKind].IsEnable = isEnable;
		m_DicID2Node[eKind].HasMissionFinish = hasMissionFinish;
	}

	public void CreateKinds(List<QuestData.EKindType> listKind, List<string> listStr)
	{			
		if (listKind.Count != listStr.Count)
		{
			Debug.LogError("Kind Count != Name Count : "  + listKind.Count +"  "+ listStr.Count);
			return;
		}
		
		for (int i = 0; i < listKind.Count; ++i)
		{
			SetKindName(listKind[i], listStr[i]);
		}
		
		// The list is kept by reference, not copied, so later changes by the caller show up in
		// CheckKindNodeInView.
		m_ListKind = listKind;
	}


    public void TurnLight(QuestData.EKindType eKind, bool isLight)
	{
		if (m_DicID2Node.ContainsKey(eKind) == false)
			return;
		
		if ( m_DicID2Node[eKind].IsClicked != isLight)
		{
			m_DicID2Node[eKind].IsClicked = isLight;
		}
	}

	void SetKindName(QuestData.EKindType eKind, string strName)
	{
		if (m_DicID2Node.ContainsKey(eKind) == false)
			return;
		
		m_DicID2Node[eKind].SetName(strName);
	}
	
	public void ResetPosition()
	{
		m_ScrollOnCenter.ResetPos();
	}

    public void InitKindGroup()
    {
        if (m_KindNodes == null)
            return;

        for (int i = 0; i<m_KindNodes.Length; ++i)
        {
            // Two nodes with the same KindType make Dictionary.Add throw, and so does a second
            // call of this method.
            m_DicID2Node.Add(m_KindNodes[i].KindType, m_KindNodes[i]);
        }
    }
}
