/*
 * Immediately loads the GameStart scene when this component starts.
 */
using UnityEngine;

public class LogoMoive : MonoBehaviour
{
	void Start () {
		GoDownloadView_android();
	}
	
	private void GoDownloadView_android()
	{
		Application.LoadLevel("GameStart");
	}
}
