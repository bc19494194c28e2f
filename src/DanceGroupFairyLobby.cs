/*
 * The lobby panel builds or re-shows the paged room list, and while it is active it asks the
 * controller for fresh lobby data every m_CountDown seconds.
 */
using UnityEngine;
using PrideLor.Client.Logic.DanceGroup;


public class DanceGroupFairyLobby : MonoBehaviour {
	#region variables

	[SerializeField]
	DanceGroupFairyCtrl m_FairyCtrl;
	[SerializeField]
	DanceGroupFairyLobbyList m_LobbyList;

	[SerializeField]
	int m_PageCount = 2;

	[SerializeField]
	float m_CountDown = 5f;
	float m_Timer = 0f;

	#endregion

	#region properties


	#endregion

	#region override


	#endregion

	#region implement methods
	public void Init()
	{
		// The first call builds the grid with m_PageCount pages, and ReinitList sets HasInit.
		// Later calls only re-show the existing grid.
		if (m_LobbyList.HasInit) {
			m_LobbyList.ShowList ();
		} else {
			m_LobbyList.ReinitList (m_PageCount);
		}
	}

	void Update()
	{
		m_Timer += Time.deltaTime;

		if (m_Timer > m_CountDown) {
			m_FairyCtrl.RequestLobby();
			// Subtracting instead of zeroing keeps the leftover time. For example, with a 5 s
			// countdown and a timer of 5.2, the next request comes 4.8 s later.
			m_Timer -= m_CountDown;
		}
	}

	#region event callback
	void OnClickClose()
	{
		gameObject.SetActive (false);
	}

	#endregion
	#endregion

	#region helper methods

	#endregion

	#region helper class
	#endregion
}
