/*
 * One entry in the guide-review list. ViewItemList takes these items from a cache, calls
 * DragablePanelItemShow once per item, then SetViewGuideCtrl and Init for each entry. Init picks
 * an icon texture name from the entry and loads it asynchronously, showing the default texture and
 * a loading marker meanwhile. Clicking forwards the entry to UIViewGuide_Ctrl.ViewGuide. The item
 * listens for the atlas-unload message from Start until OnDestroy and drops its texture when it
 * arrives.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Model;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Prefab;
using UnityEngine;

public class ViewGuideItem : DragpanelItem
{
    [SerializeField]
    private UIDragPanelContents m_PanelContent;
    [SerializeField]
    private UITexture m_SpriteMode;
    [SerializeField]
    private GameObject m_LoadingTexture;
    [SerializeField]
    private Texture2D m_DefaultTexture;
    [SerializeField]
    private Transform m_NewGuideDock;
    [SerializeField]
    private DragablePanelItemShow m_ItemShow;
    private UIViewGuide_Ctrl m_ViewGuideCtrl;
    private ViewGuideInfo m_ViewGuideInfo;
    private string m_StrTexName;

    private void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    public void DragablePanelItemShow(Transform dockTL, Transform dockBR)
    {
        if (m_ItemShow != null)
        {
            m_ItemShow.InitItem(dockTL, dockBR);
        }
        // Marks the item so the list does not repeat this dock setup when it takes the item again.
        m_HasInit = true;
    }

    private bool NeedShowGuide()
    {
        return (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideViewGuideTradition);
    }

    private void OnClick()
    {
        if (m_ViewGuideCtrl != null)
        {
            m_ViewGuideCtrl.ViewGuide(m_ViewGuideInfo);
        }
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener("UI_AllGameSetting_UnloadAtlas", new Callback(this.UnloadModeAtlas));
    }

    private void SetSpriteIcon()
    {
        // The default texture goes in first so an empty name or failed load still leaves an image;
        // the loading marker shows only while a load is pending.
        SetTexture(m_DefaultTexture);
        EnableLoadingTexture(false);
        if (!string.IsNullOrEmpty(m_StrTexName))
        {
            EnableLoadingTexture(true);
            IconLoader.LoadTextureAsync(m_StrTexName, new Callback<string>(this.LoadIconFinish));
        }
    }

    private void Start()
    {
        Messenger.AddListener("UI_AllGameSetting_UnloadAtlas", new Callback(this.UnloadModeAtlas));
    }

    public void SetViewGuideCtrl(UIViewGuide_Ctrl viewGuideCtrl)
    {
        m_ViewGuideCtrl = viewGuideCtrl;
    }

    public override UIDragPanelContents DragPanelContents
    {
        get
        {
            return m_PanelContent;
        }
    }

    public void Init(ViewGuideInfo info)
    {
        // The sprite is hidden while the item is reconfigured and shown again once the icon setup
        // has started.
        m_SpriteMode.gameObject.SetActive(false);
        m_ViewGuideInfo = info;
        switch (info.m_GuideType)
        {
            case ViewGuideType.Mode:
            {
                // Mode entries take their icon name from the mode's model data and may get the
                // new-player arrow; lantern and star show entries carry the texture name directly.
                SongMode data = (SongMode) ((byte) info.m_Data);
                CModelInfo modelByID = ModelDataMgr.GetModelByID((byte) data);
                if (modelByID != null)
                {
                    m_StrTexName = modelByID.m_strChooseMusicIcon;
                }
                ShowNewGuideArrow(data);
                break;
            }
            case ViewGuideType.Lantern:
            case ViewGuideType.StarShow:
                m_StrTexName = (string) info.m_Data;
                break;
        }
        SetSpriteIcon();
        m_SpriteMode.gameObject.SetActive(true);
    }

    private void LoadIconFinish(string strKey)
    {
        Texture texture = IconLoader.GetTexture(strKey);
        if (texture != null)
        {
            SetTexture(texture);
        }
        else
        {
            SetTexture(m_DefaultTexture);
            Debug.LogError("ViewGuideItem SetSpriteIcon, Atlas is no exist : " + strKey);
        }
        EnableLoadingTexture(false);
    }

    private void SetTexture(Texture tex)
    {
        m_SpriteMode.mainTexture = tex;
        m_SpriteMode.cachedTransform.localScale = CommonFunc.GetTextureScale(tex);
    }

    private void ShowNewGuideArrow(SongMode songMode)
    {
        // The arrow goes on the Tradition item only while m_GuideQuestState is below 4 and the
        // guide is at its GuideViewGuideTradition step.
        if ((NewGuideData.m_GuideQuestState < 4) && (NeedShowGuide() && (songMode == SongMode.Tradition)))
        {
            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideDock, GuideArrowDir.Down);
        }
    }

    private void HideNewGuideArrow()
    {
        if ((NewGuideData.m_GuideQuestState < 4) && NeedShowGuide())
        {
            DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
        }
    }

    private void UnloadModeAtlas()
    {
        if (!string.IsNullOrEmpty(m_StrTexName))
        {
            // Clearing m_StrTexName afterwards makes a repeated unload message do nothing until
            // Init sets a new name.
            SetTexture(m_DefaultTexture);
            IconLoader.ReleaseTexture(m_StrTexName, new Callback<string>(this.LoadIconFinish));
            m_StrTexName = null;
        }
    }
}
