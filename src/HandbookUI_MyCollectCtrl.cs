/*
 * Runs the "my collection" handbook panel. OnShow scales the content in or out with iTween, and
 * the scale-in's completion callback sends the collection request. Start registers OnGetMyCollect
 * for the server reply. The reply is turned into handbook infos that fill both the grid and a
 * linked list. Clicks reported by the grid, whose handler is set in Awake, find the clicked
 * entry's node in that list and hand the node to the detail panel.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using PrideLor.Client.Network.Handbook;
using PrideLor.Client.Data.Handbook;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Handbook;


public class HandbookUI_MyCollectCtrl : NetMonoBehaviour, IHandbookUI_LibraryHandler
{
	[SerializeField]
	private GameObject				mContent;//Content

	[SerializeField]
	private GameObject				mLabelNoneCollect;

	[SerializeField]
	private HandbookUI_ClothLibraryGrid	mGrid;

	[SerializeField]
	private GameObject			mScrollBar;

	[SerializeField]
	private HandbookUI_DetailCtrl		mDetailCtrl;

	private LinkedList<CHandbookInfo> m_LinkedListHandbookInfo = new LinkedList<CHandbookInfo>();

	public void OnInit()
	{
		// Starts almost invisible so that the first OnShow scales the content up from near zero.
		mContent.transform.localScale = Vector3.one * 0.001f;
	}

	public void OnShow(bool bShow)
	{
		mLabelNoneCollect.SetActive(false);
		Hashtable hash = new Hashtable();
		hash.Add("time", 		0.3f);
		hash.Add("islocal",		true);
		
		if(bShow)
		{
			// The scrollbar stays hidden while the content animates and is turned back on in
			// RequestMyCollect.
			mScrollBar.SetActive(false);
			hash.Add("easetype", iTween.EaseType.easeOutBounce);
			hash.Add("scale", Vector3.one);
			hash.Add("oncompletetarget", gameObject);
			// iTween calls RequestMyCollect by name on this object once the scale-in ends, so the
			// request is sent only after the animation finishes. Renaming the method breaks this.
			hash.Add("oncomplete", "RequestMyCollect");
		}
		else
		{
			hash.Add("easetype", iTween.EaseType.easeInBack);
			hash.Add("scale", Vector3.one * 0.0001f);
		}
		iTween.ScaleTo(mContent, hash);
	}
	
	public void OnDragItem()
	{
		
	}

	void Awake()
	{
		mGrid.SetHandler(this);	
	}

	// Use this for initialization
	void Start () 
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestMyCollectHandbook, new NetMsgProcessor(this.OnGetMyCollect));
	}

	void RequestMyCollect()
	{
		mScrollBar.SetActive(true);
		GameMsg_C2S_RequestMyCollectHandbook request = new GameMsg_C2S_RequestMyCollectHandbook();
		NetworkMgr.SendMsg(request);
	}
	
	void OnGetMyCollect( GameMsgBase msg )
	{
		GameMsg_S2C_RequestMyCollectHandbook response = msg as GameMsg_S2C_RequestMyCollectHandbook;
		// A message of any other type fails the cast and is ignored.
		if (null != response) 
		{
			IHandbookSeed handbookSeed = new CollectHandbookSeed( response.mListCollectHandbook);
			List<CHandbookInfo> handbookInfoRes = handbookSeed.GetHandbookInfoList();
			mGrid.RefreshGrid(handbookInfoRes);
			RefreshHandbookLinkedList(handbookInfoRes);
			mLabelNoneCollect.SetActive(response.mListCollectHandbook.Count == 0);
		}
	}
	
	void OnClickClose()
	{
		OnShow (false);
	}

	public void OnClickItem( CHandbookInfo handbookInfo )
	{
		if (handbookInfo == null)
			return;

		// Find returns the first node equal to the clicked info, or null if the list holds no such
		// entry, for example before any reply has arrived.
		LinkedListNode<CHandbookInfo> handbookInfoNode = m_LinkedListHandbookInfo.Find(handbookInfo);
		if (handbookInfoNode != null)
		{
			mDetailCtrl.OnShow(handbookInfoNode);
		}
	}

	void RefreshHandbookLinkedList( List<CHandbookInfo> list )
	{
		// The list is rebuilt in the same order as the grid, so each node's neighbours match the
		// grid order.
		m_LinkedListHandbookInfo.Clear();
		for (int i = 0; i < list.Count; i++) 
		{
			m_LinkedListHandbookInfo.AddLast(list[i]);
		}
	}
}
