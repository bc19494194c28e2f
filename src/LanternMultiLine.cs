/*
 * Shows a connecting line between two stage nodes as locked, unlocked or hidden.
 */
using UnityEngine;

public class LanternMultiLine : MonoBehaviour 
{
	[SerializeField]
	GameObject			m_GoLock;
	[SerializeField]
	GameObject			m_GoUnlock;

	public void Show(bool isActive)
	{
		m_GoLock.SetActive(!isActive);
		m_GoUnlock.SetActive(isActive);
	}

	public void Hide()
	{
		m_GoLock.SetActive(false);
		m_GoUnlock.SetActive(false);
	}
}
