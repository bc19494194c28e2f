/*
 * Holds the paged room grid, its loading indicator and its page label. It passes a page cell's
 * search request to the controller together with that cell.
 */
using UnityEngine;
using PrideLor.Client.Data.Tips;


public class DanceGroupFairyLobbyList : MonoBehaviour {
	[SerializeField]
	DanceGroupFairyCtrl m_FairyCtrl;

	[SerializeField]
	UILabel m_LblPage;

	[SerializeField]
	UIOverlappedGrid m_LobbyGird;

	[SerializeField]
	GameObject m_Loading;

	public bool HasInit {
		get;
		set;
	}

	public void ShowLoading(bool isShow)
	{
		if (m_Loading != null) {
			m_Loading.SetActive (isShow);
		}
	}

    public void RequestSearch(DanceGroupFairyLobbyUnit roomUnit)
    {
        m_FairyCtrl.RequestLobby(roomUnit);
    }

	public void ReinitList(int nPage)
	{
		// HasInit is set here so that DanceGroupFairyLobby.Init takes the ShowList path on later
		// opens.
		HasInit = true;
		m_LobbyGird.InitGrid (nPage);
	}

	public void ShowList()
	{
		m_LobbyGird.ShowGrid ();
	}

	public void RefreshLabel(uint page,int count)
	{
		// The page is zero-based, so page 0 of 3 is shown as 1 and 3.
		m_LblPage.text = SystemTips.GetTipsContent ("Lobby_Page", new string[] { null ,(page+1).ToString(),count.ToString() });
	}
}
