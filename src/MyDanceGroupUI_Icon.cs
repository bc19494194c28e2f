/// <summary>
/// Shows the player's own group badge: ShowIcon turns on a loading indicator and requests the badge
/// texture asynchronously, and LoadIconFinish applies it when found and hides the indicator either
/// way.
/// </summary>
public class MyDanceGroupUI_Icon : UnityEngine.MonoBehaviour
{
	[UnityEngine.SerializeField]
	private UnityEngine.GameObject m_LoadingTexture;

	[UnityEngine.SerializeField]
	private UITexture m_LogoIcon;

	public void ShowIcon()
	{
		EnableLoadingTexture(true);
		// The texture key is the prefix plus the badge number, e.g. badge 5 gives "t_tuan_5".
		PrideLor.Client.Loader.IconLoader.LoadTextureAsync("t_tuan_" + PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.m_MyGroupInfo.m_nBadge.ToString(), LoadIconFinish);
	}

	private void LoadIconFinish(string strIcon)
	{
		UnityEngine.Texture texture = PrideLor.Client.Loader.IconLoader.GetTexture(strIcon);
		if (texture != null)
		{
			m_LogoIcon.mainTexture = texture;
		}
		else
		{
			UnityEngine.Debug.Log("MyDanceGroupUI_Infomation LoadIconFinish,no texture :" + strIcon);
		}
		EnableLoadingTexture(false);
	}

	private void EnableLoadingTexture(bool isEnable)
	{
		if (m_LoadingTexture != null)
		{
			m_LoadingTexture.SetActive(isEnable);
		}
	}
}
