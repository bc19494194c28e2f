/*
 * Shows one mode entry in the mode list: InitMode stores the model info, and the item answers the
 * window's "UI_MusicChoose_LoadModeAtlas" broadcast between Start and OnDestroy. A true broadcast
 * loads the icon asynchronously with a loading indicator, and a false one hides it. Either way the
 * icon loaded by the previous broadcast is released first.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Model;
using PrideLor.Client.Loader;
using UnityEngine;

public class MusicChooseUI_ModeItem : MonoBehaviour
{
    [SerializeField]
    private UITexture m_ModeIcon;
    
    [SerializeField]
    private GameObject m_LoadingTexture;

    [SerializeField]
    private Texture2D m_DefaultTex;

    private SongMode mMode;
    
    private CModelInfo m_ModeInfo;
        
    private string mModeName = string.Empty;
    /// <summary>
    /// Empty means no icon is held, so the next broadcast has nothing to release.
    /// </summary>
    private string m_strLastModeName = string.Empty;
    public SongMode Mode
    {
        get { return mMode; }
    }
    public string ModeName
    {
        get { return mModeName; }
    }

    void Start()
    {
        // Items that have not run Start yet miss any broadcast sent before then.
        Messenger<bool>.AddListener("UI_MusicChoose_LoadModeAtlas", LoadModeAtlas);
    }
    void OnDestroy()
    {
        Messenger<bool>.RemoveListener("UI_MusicChoose_LoadModeAtlas", LoadModeAtlas);
    }
    public void ShowDefaultMode()
    {
        if (m_DefaultTex != null)
        {
            m_ModeIcon.gameObject.SetActive(true);
            m_ModeIcon.mainTexture = m_DefaultTex;

        }
    }
    public void InitMode(CModelInfo modeInfo)
    {
        // The model ID is cast straight to SongMode, so Mode is the value the mode list and window
        // compare against.
        mMode = (SongMode)modeInfo.m_nModelID;
        mModeName = modeInfo.m_strModelName;
        m_ModeInfo = modeInfo;
    }
    void LoadModeAtlas(bool isLoad)
    {
        // Releasing first keeps repeated broadcasts from holding more than the most recent icon.
        if (!string.IsNullOrEmpty(m_strLastModeName))
        {
            IconLoader.ReleaseTexture(m_strLastModeName, LoadIconFinish);
            m_strLastModeName = string.Empty;
        }
        
        if(isLoad)
        {
            SetSpriteIcon();
        }
        else
        {
            m_ModeIcon.gameObject.SetActive(false);
        }
       
    }
    void EnableLoadingTexture(bool isEnable)
    {
        if (m_LoadingTexture != null)
        {
            m_LoadingTexture.SetActive(isEnable);
        }
    }

    /// <summary>
    /// The key argument is ignored; the texture is read again by the model's icon name, and a
    /// missing texture hides the icon.
    /// </summary>
    void LoadIconFinish(string strKey)
    {
        if(m_ModeInfo != null)
        {
            if(m_ModeIcon != null)
            {
                Texture tempTexture = IconLoader.GetTexture(m_ModeInfo.m_strChooseMusicIcon);
                if(tempTexture != null)
                {
                    m_ModeIcon.gameObject.SetActive(true);
                    m_ModeIcon.mainTexture = tempTexture;
                }
                else
                {
                    m_ModeIcon.gameObject.SetActive(false);
                }
            }
            else
            {
                Debug.LogError("MusicChooseUI_ModeItem loadIcon failed. ModeIcon can not be null." + m_ModeInfo.m_strChooseMusicIcon);
            }
        }
        else
        {
            Debug.LogError("MusicChooseUI_ModeItem loadIcon callback execute failed. ModelInfo can not be null.");
        }
        // The loading indicator is turned off on every path, including both error cases.
        EnableLoadingTexture(false);
    }
    void SetSpriteIcon()
    {
        if (m_ModeInfo != null)
        {
            EnableLoadingTexture(true);
            //设置模式图标
            IconLoader.LoadTextureAsync(m_ModeInfo.m_strChooseMusicIcon, LoadIconFinish);
            // Keeps the loaded icon's name so the next atlas broadcast can release it.
            m_strLastModeName = m_ModeInfo.m_strChooseMusicIcon;
        }
        else
        {
            Debug.LogError("MusicChooseUI_ModeItem  modeInfo is no null!");
        }
    }
}
