/*
 * Keeps a reusable pool of mission row nodes in a grid. GetEmptyItemNode hands out pooled nodes by
 * position and instantiates only when the pool runs short. Create adds rows in input order, maps
 * each mission ID to its node and sums row heights into ListLen. FreeEmptyItemNode must run before
 * a refill, since it empties the ID map and rewinds the position, while FreeAll destroys the rows
 * outright.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic.Quest;
using PrideLor.Client.Data.Quest;

public class Mission_ItemList : MonoBehaviour 
{	
	[SerializeField]
	Mission_ItemNode	 m_preItem;
	
	[SerializeField]
	UISimpleGrid m_selfGrid;

	[SerializeField]
	UIDraggablePanel m_dragPanel;

    public QuestData.EKindType m_eKindType = QuestData.EKindType.MAX;

	/// <summary>
	/// Index of the next pooled node to hand out, which also equals the number handed out since the
	/// last reset.
	/// </summary>
	int							m_nUsePos = 0;
		
	Dictionary<ushort, Mission_ItemNode> m_DicID2Node = new Dictionary<ushort, Mission_ItemNode>();	// real in use
	List<Mission_ItemNode> m_listNodeVector = new List<Mission_ItemNode>();								// all(in used and unused)
	/// <summary>
	/// Sum of ItemLen over every row added since the last reset.
	/// </summary>
	float m_ListLen = 0.0f;
	public float ListLen{get{return m_ListLen;}}



	Mission_ItemNode GetEmptyItemNode()
	{
		Mission_ItemNode itemNode = null;
		// When the pool is used up, a fresh copy of the prefab joins the grid. Its check box gets
		// this list as radio root, so the rows' check boxes share one root.
		if (m_listNodeVector.Count <= m_nUsePos)
		{
			GameObject itemObj = (GameObject)GameObject.Instantiate(m_preItem.gameObject);
			itemObj.transform.localScale = Vector3.one;
			
			itemNode = itemObj.GetComponent<Mission_ItemNode>();
			m_listNodeVector.Add(itemNode);
			
			m_selfGrid.AddItemToGrid(itemObj);
			
			//radioButtonRoot
			itemNode.m_CheckBoxEx.radioButtonRoot = this.transform;
		}
		else
		{
			itemNode = m_listNodeVector[m_nUsePos];
		}
		
		m_nUsePos ++;
		
		return itemNode;
	}
	
	public int ItemNodeCount
	{
		get {return m_nUsePos;}
	}


    public void TurnLight(ushort nID, bool isLight)
    {
        if (false == m_DicID2Node.ContainsKey(nID))
        {
            print("[Info] m_ListID2Node has no key :" + nID);
            return;
        }

        foreach (KeyValuePair<ushort, Mission_ItemNode> kvp in m_DicID2Node)
        {
            if (kvp.Key == nID)
            {
                kvp.Value.TurnLight(isLight);
            }
        }
    }

	public void FreeAll()
	{
        // Only nodes currently mapped by ID are destroyed directly; the list is then cleared and
        // the grid's own DestoryItems runs last.
        foreach (KeyValuePair<ushort, Mission_ItemNode> kvp in m_DicID2Node)
        {
            if (kvp.Value != null)
            {
                Destroy(kvp.Value.gameObject);
            }
        }

		m_DicID2Node.Clear();
        m_listNodeVector.Clear();
		m_nUsePos = 0;
		m_ListLen = 0.0f;
		m_eKindType= QuestData.EKindType.MAX;
		m_selfGrid.DestoryItems();
	}
	
	public void FreeEmptyItemNode(int nPos)
	{
		//init
		m_DicID2Node.Clear();
		m_ListLen = 0.0f;
		m_nUsePos = 0;
		
		// Example: with 5 pooled nodes and nPos 3, nodes 3 and 4 are cleared and hidden. Nodes 0
		// to 2 stay active and are overwritten in order by the next Create, since the position is
		// back at 0.
		if (nPos >= m_listNodeVector.Count)
			return;
		
		for (int i = nPos; i < m_listNodeVector.Count; ++i)
		{
			m_listNodeVector[i].Reset(true);
			m_listNodeVector[i].gameObject.SetActive(false);
		}
	}
	
	
	// ---------------------------
	// Create
	// ---------------------------
	
	public void Create(List<ushort> listIDs, List<string> listStrs, List<QuestState> listState)
	{
		int nCount = listIDs.Count;
		// A count mismatch, such as 3 IDs with 2 strings, logs and adds no row at all.
		if (nCount != listStrs.Count || nCount != listState.Count)
        {
            Debug.LogError(string.Concat("[Error] Item List Create Count Err ", listIDs.Count, "  ", listStrs.Count, "  ", listState.Count));
			return;
		}
		
		for (int i = 0; i < nCount; i ++)
		{
            AddListItem(listIDs[i], listStrs[i], listState[i]);
		}
		
		if(m_dragPanel != null)
			m_dragPanel.ResetPosition();
	}
	
	

	void AddListItem(ushort nID, string strTxt, QuestState eState)
	{
		// item.Create sets MissionID before the map insert, so the key is nID. A repeated ID
		// within one batch makes Dictionary.Add throw.
		Mission_ItemNode item = GetEmptyItemNode();
		
		item.Create(nID, strTxt, eState);
		item.gameObject.name = nID.ToString();
		m_DicID2Node.Add(item.MissionID, item);

        item.gameObject.SetActive(true);
		m_ListLen += item.ItemLen;
	}
	
	public void ResetItemState(ushort id, QuestState qState)
	{
        if (m_DicID2Node.ContainsKey(id) == false)
        {
            UnityEngine.Debug.Log("[Info] ResetItemState No Mission ID :" + id);
            return;
        }
		
		m_DicID2Node[id].SetState(qState);
	}

    public void ResetItemName(ushort id, string strName)
    {
        if (m_DicID2Node.ContainsKey(id) == false)
        {
            UnityEngine.Debug.Log("[Info] ResetItemName No Mission ID :" + id);
            return;
        }

        m_DicID2Node[id].SetName(strName);
    }
	
	public bool CheckMissionInList(ushort nMissionID)
	{
		if (m_DicID2Node.ContainsKey(nMissionID) == true)
			return true;
		
		return false;
	}

    public void ShowGuideItemNode(ushort missionId)
    {
        if (CheckMissionInList(missionId))
        {
            var itemNode = m_DicID2Node[missionId];
            if (itemNode != null)
            {
                PrideLor.Client.Logic.Prefab.DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(itemNode.NewGuideDockItemNode, PrideLor.Client.Logic.Guide.GuideArrowDir.Left);
            }
        }
    }
}
