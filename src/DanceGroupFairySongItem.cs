/*
 * Shows a song name with an icon loaded asynchronously by texture name. It falls back to a default
 * texture when no name is given or the load finds nothing.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using UnityEngine;

public class DanceGroupFairySongItem : MonoBehaviour
{
    #region SerializeField

    [SerializeField]
    private UITexture m_TexIcon;

    [SerializeField]
    private Texture2D m_DefaultTex;

    [SerializeField]
    private UILabel m_LblSongName;

    [SerializeField]
    private GameObject m_GoLoading;

    #endregion

    #region Data

    /// <summary>
    /// Name of the texture requested from IconLoader. While it is non-null, ReleaseTexture still
    /// has a texture to release.
    /// </summary>
    private string m_CurIconName;

    #endregion

    #region GameLogic

    /// <summary>
    /// Releases the previous icon first, so each item holds at most one requested texture. An empty
    /// name shows the default without any loading.
    /// </summary>
    public void ShowSongItem(string songName, string texName)
    {
        ReleaseTexture();
        m_LblSongName.text = songName;
        if(string.IsNullOrEmpty(texName))
        {
            SetIcon(m_DefaultTex);
        }
        else
        {
            m_CurIconName = texName;
            m_GoLoading.SetActive(true);
            IconLoader.LoadTextureAsync(texName, LoadTextureFinish);
        }
    }

    /// <summary>
    /// Resets the icon to the default and hands the texture back to IconLoader with the same
    /// callback it was requested with. Clearing the name makes a second call do nothing.
    /// </summary>
    public void ReleaseTexture()
    {
        if(m_CurIconName != null)
        {
            SetIcon(m_DefaultTex);
            IconLoader.ReleaseTexture(m_CurIconName, LoadTextureFinish);
            m_CurIconName = null;
        }
    }

    /// <summary>
    /// Load callback. It always hides the loading indicator, and a texture that cannot be found
    /// falls back to the default.
    /// </summary>
    private void LoadTextureFinish(string strKey)
    {
        Texture texLoaded = IconLoader.GetTexture(strKey);
        if( texLoaded != null )
        {
            SetIcon(texLoaded);
        }
        else
        {
            SetIcon(m_DefaultTex);
            Debug.Log("MusicChooseUI_SongItem LoadTextureFinish: " + strKey + " not exist");
        }
        m_GoLoading.SetActive(false);
    }

    private void SetIcon(Texture tex)
    {
        m_TexIcon.mainTexture = tex;
        // The scale is recomputed for every texture through CommonFunc.GetTextureScale.
        m_TexIcon.cachedTransform.localScale = CommonFunc.GetTextureScale(tex);
    }

    #endregion
}
