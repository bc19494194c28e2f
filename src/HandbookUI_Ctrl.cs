/*
 * Controls the handbook window. OnShowWnd hides both sub-panels, reads an optional HandbookUIParam
 * from the window data to choose which section is highlighted, and hides both entry buttons when
 * the Handbook function switch is off. It then starts loading the background textures, which
 * OnHideWnd stops by name before releasing them. HandbookUIParam carries the section type and an
 * extra object, and DynamicTexture pairs a UITexture with a texture name loaded and released
 * through UIWndLoader. Button handlers open the cloth or cloth-effect panel, close the window, or
 * open the separate cloth-effect UI when its switch allows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using PrideLor.Client;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Data.Tips;

public class HandbookUIParam
{
    public HandbookUIType mShowUIType = HandbookUIType.Cloth;
    public object mParam = null;
}

/////////////////////////////////////////////////////////////
//服装图鉴界面
public class HandbookUI_Ctrl : UIWnd {
    [SerializeField]
    private HandbookUI_ClothCtrl            mClothCtrl;
    [SerializeField]
    private HandbookUI_ClothEffectCtrl      mClothEffectCtrl;
    [SerializeField]
    private Glob_HelpCtrl                   mHelpUI = null;

    [SerializeField]
    private HandbookUI_FullShowPlayer       mFullShow;

    [SerializeField]
    private GameObject                      m_BtnCloth;
    [SerializeField]
    private GameObject                      m_BtnClothEffect;

    [SerializeField]
    private List<DynamicTexture>            m_DynamicTextureList;
    [SerializeField]
    private GameObject                      m_ClothEffectSelect;

    /// <summary>
    /// Only decides whether m_ClothEffectSelect is lit; it starts as Cloth and OnShowWnd overwrites
    /// it from the param when one is given.
    /// </summary>
    private HandbookUIType                  mShowUIType = HandbookUIType.Cloth;
    private HandbookUIParam                 mUIParam = null;

    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_handbook;
        }
    }

    [System.Serializable]
    private class DynamicTexture
    {
        [SerializeField]
        private UITexture                   m_BgTexture;
        [SerializeField]
        private string                      m_TextureName;

        public void Init()
        {
            m_BgTexture.gameObject.SetActive(false);
        }

        /// <summary>
        /// If the texture isn't cached, the loader's enumerator is stepped by hand, one frame per
        /// step, and the texture is looked up again afterwards; the UITexture is shown only if that
        /// lookup succeeds, so a failed load leaves it hidden as Init left it.
        /// </summary>
        public IEnumerator LoadTexture()
        {
            Texture tex = UIWndLoader.GetTexture(m_TextureName);
            if (tex == null)
            {
                IEnumerator itor = UIWndLoader.LoadTexture(m_TextureName);
                while(itor.MoveNext())
                {
                    yield return null;
                }
            }
            tex = UIWndLoader.GetTexture(m_TextureName);
            if (tex != null)
            {
                m_BgTexture.mainTexture = tex;
                m_BgTexture.gameObject.SetActive(true);
            }
        }

        public void Release()
        {
            m_BgTexture.mainTexture = null;
            UIWndLoader.ReleaseTexture(m_TextureName);
        }
    }   // DynamicTexture

    //获得相应的帮助面板
    public void ShowHelp(string content)
    {
        mHelpUI.SetHelp(null, content);
        mHelpUI.Show();
    }

    #region Unity Callback
    public override void OnShowWnd(WndData wndData)
    {
        m_BtnCloth.SetActive(true);
        m_BtnClothEffect.SetActive(true);

        mFullShow.Init();

        mClothCtrl.Show(false);
        mClothEffectCtrl.Show(false);
        mShowUIType = HandbookUIType.Cloth;

        mUIParam = null;
        if (wndData != null && wndData.ExData != null)
        {
            // ExData of any other type gives null from the as cast, leaving the Cloth default.
            mUIParam = wndData.ExData as HandbookUIParam;
            if (mUIParam != null)
            {
                mShowUIType = mUIParam.mShowUIType;
            }
        }

        ShowClothEffectLight();

        if (!SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Handbook))
        {
            m_BtnCloth.SetActive(false);
            m_BtnClothEffect.SetActive(false);
        }

        // Started by name so that OnHideWnd can stop it with StopCoroutine and the same string.
        StartCoroutine("StartLoadBgTexture");

        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        mClothCtrl.Show(false);
        mClothEffectCtrl.Hide();

        StopCoroutine("StartLoadBgTexture");
        // Runs for every entry even if loading was stopped partway; each entry clears its
        // UITexture and releases its texture name through UIWndLoader.
        ReleaseLoadBgTexture();
        base.OnHideWnd();
    }
    #endregion Unity Callback

    /// <summary>
    /// 返回主界面
    /// </summary>
    public void BackToMainUI()
    {  
        mClothCtrl.Show(false);
        mClothEffectCtrl.Show(false);

        ShowClothEffectLight();
    }

    private void ShowClothEffectLight()
    {
        bool bShow = false;
        if (mShowUIType == HandbookUIType.ClothEffect)
        {
            bShow = true;
        }
        m_ClothEffectSelect.SetActive(bShow);
    }

    // 加载背景贴图
    private IEnumerator StartLoadBgTexture()
    {
        IEnumerator itor = null;

        if (m_DynamicTextureList != null)
        {
            // All textures are hidden first and then loaded one after another, so each appears
            // only once its own load finishes.
            for (int i = 0; i < m_DynamicTextureList.Count; ++i)
            {
                m_DynamicTextureList[i].Init();
            }

            for (int i = 0; i < m_DynamicTextureList.Count; ++i)
            {
                itor = m_DynamicTextureList[i].LoadTexture();
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
    }

    // 释放背景贴图
    private void ReleaseLoadBgTexture()
    {
        for (int i = 0; i < m_DynamicTextureList.Count; ++i)
        {
            m_DynamicTextureList[i].Release();
        }
    }
    #region button events
    private void OnShowCloth()
    {
        // The highlight is cleared whenever a panel opens; BackToMainUI restores it from
        // mShowUIType.
        m_ClothEffectSelect.SetActive(false);
        mClothCtrl.Show(true);
    }

    private void OnShowClothEffect()
    {
        m_ClothEffectSelect.SetActive(false);
        mClothEffectCtrl.Show(true);
    }

    private void OnClickCloseBtn( )
    {
        UIMgr.CloseUI( this );
    }

    public void OpenClothEffect()
    {
        // When the ClothEffect switch is off, a tip box is shown instead of opening the window.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.ClothEffect))
        {
            UIMgr.ShowUISync(UIFlag.ui_clotheffect, null, UIID);
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("ClothEffect_NotOpen"), null);
        }
    }
    #endregion button events
}
