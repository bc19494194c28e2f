/*
 * Shows one scene entry with its name label and an icon. InitScene stores the scene's ID, name and
 * info, ResetScene starts an asynchronous icon load with a loading indicator, and ReleasScene
 * releases that icon and puts back the default texture.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Scene;
using PrideLor.Client.Loader;
using UnityEngine;

public class MusicChooseUI_SceneItem : MonoBehaviour
{
    [SerializeField]
    private UITexture m_SceneIcon;
    
    [SerializeField]
    private GameObject m_LoadingTexture;

    [SerializeField]
    private Texture2D m_DefaultTex;

    [SerializeField]
    private UILabel m_SceneName;

    private int mSceneID = 0;
    
    private CSceneInfo m_SceneInfo;

    private string mSceneName = string.Empty;
    //================================ 供外部访问的属性 ================================

    /// <summary>
    /// 当前 场景ID 
    /// </summary>
    public int SceneID
    {
        get { return mSceneID; }
    }

    /// <summary>
    /// 当前 场景名称
    /// </summary>
    public string SceneName
    {
        get { return mSceneName; }
    }

    //==========================================================================

    /// <summary>
    /// 初始化场景数据
    /// </summary>
    /// <param name="sceneInfo"></param>
    public void InitScene(CSceneInfo sceneInfo)
    {
        mSceneID = sceneInfo.m_nSceneID;
        mSceneName = sceneInfo.m_strSceneName;
        m_SceneName.text = sceneInfo.m_strSceneName;
        m_SceneInfo = sceneInfo;
    }
    private void EnableLoadingTexture(bool isEnable)
    {
            m_LoadingTexture.SetActive(isEnable);
    }

    public void ResetScene()
    {
        if (m_SceneInfo != null)
        {
            EnableLoadingTexture(true);
            // The loading indicator stays on until LoadIconFinish swaps in the texture.
            IconLoader.LoadTextureAsync(m_SceneInfo.m_strChooseMusicIcon, LoadIconFinish);
        }
    }

    public void ReleasScene()
    {
        if (m_SceneInfo != null)
        {
            // The same callback given to the load is passed to the release.
            IconLoader.ReleaseTexture(m_SceneInfo.m_strChooseMusicIcon, LoadIconFinish);
        }
        // The default texture is shown even when no scene info was set.
        SetDefaultTexture();
    }

    void SetDefaultTexture()
    {
        m_SceneIcon.mainTexture = m_DefaultTex;
    }
    void LoadIconFinish(string strKey)
    {
        // The key argument is ignored; the texture is looked up by the scene's icon name, and the
        // default texture is shown if none is found.
        Texture tempTexture = IconLoader.GetTexture(m_SceneInfo.m_strChooseMusicIcon);
        if (tempTexture != null)
        {
            m_SceneIcon.mainTexture = tempTexture;
        }
        else
        {
            SetDefaultTexture();
        }
        EnableLoadingTexture(false);
    }
}
