/*
 * Hosts the cloth effect hub: a main panel, replace, level-up and pick sub-panels, a background
 * texture and a light-effect toggle. Showing or refreshing the window resets the sub-panels and
 * starts a coroutine that loads the background and activates the main panel. When
 * ClothEffectUIParam asks for the Replace or LevelUp zone, the coroutine then jumps into that
 * panel with the given item type. Closing also sends a room message when the current scene has no
 * WorldScene.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Setting;

/// <summary>
/// Passed to the window as ExData. Zone picks the starting panel, with Main staying on the hub, and
/// m_itemType is forwarded to the chosen panel.
/// </summary>
public class ClothEffectUIParam
{
    public enum Zone : byte
    {
        Main = 0,
        Replace,
        LevelUp,
    }
    

    public ClothEffectUIParam.Zone  m_Zone;
    public uint m_itemType;
    public UIFlag m_FromUIFlag;
}


public class UIClothEffect_Ctrl : UIMenuWnd {
    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_clotheffect;
        }
    }

	[SerializeField] private GameObject		m_MainUI;
    [SerializeField] private ClothEffect_ReplaceCtrl m_ReplaceCtrl;
    [SerializeField] private ClothEffect_LevelUpCtrl m_LevelUpCtrl;
    [SerializeField] private ClothEffect_PickCtrl   m_PickUpUI;

    [SerializeField] private UITexture m_TextureBg;

    [SerializeField] private GameObject[] m_ScalePS;
    [SerializeField] private GameObject m_objHandBook;

    [SerializeField]
    UILabel m_LableClothEffect;

    private ClothEffectUIParam m_Param;
    private WndData m_WndData;
    private string m_BgTextureName = "mfgf_bg";
    public override void OnShowWnd(WndData wndData)
    {
        PreWndID = UIFlag.none;
        m_WndData = wndData;
		_InitWnd();
    }

    public override void OnHideWnd()
    {
        // Stops a load that is still running, so it cannot switch panels or set ReadyShow after
        // the window is hidden.
        StopCoroutine("_InitWndSync");
        HideChildUI();
        ReleaseBgTexture();
        base.OnHideWnd();
    }

    public override void OnRefreshWnd()
    {
        _InitWnd();
    }

	private void _InitWnd()
	{
		bool showHandBook = SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Handbook);
		m_objHandBook.SetActive(showHandBook);

        bool showLightEffect = PlayerSetting.ShowLightEffect;
        m_LableClothEffect.text = SystemTips.GetTipsContent("ClothEffect_" + showLightEffect.ToString());

        HideChildUI();
		// Started by name, so the string StopCoroutine call in OnHideWnd can stop it.
		StartCoroutine("_InitWndSync");
	}

    private IEnumerator _InitWndSync()
    {
        // Reset on each run. ExData of any other type yields null here, and the hub then stays on
        // the main panel.
        m_Param = null;
        if (m_WndData != null)
        {
            if (m_WndData.ExData != null)
            {
                m_Param = m_WndData.ExData as ClothEffectUIParam;
            }
        }

        IEnumerator itor = LoadBgTexture();
        while (itor.MoveNext()) { yield return null; }

        // The main panel is turned on first; ToLevelUp or ToReplace turns it off again when a zone
        // is requested.
        m_MainUI.SetActive(true);
        if (m_Param != null)
        {
            if (m_Param.m_Zone == ClothEffectUIParam.Zone.LevelUp)
            {
                ToLevelUp(m_Param.m_itemType);
            }
            else if (m_Param.m_Zone == ClothEffectUIParam.Zone.Replace)
            {
                ToReplace(m_Param.m_itemType);
            }
        }

        ReadyShow = true;
    }

    private void HideChildUI()
    {
        m_ReplaceCtrl.Init();
        m_LevelUpCtrl.Init();
        m_PickUpUI.Init();
    }

    public void BackToMainUI()
	{
		m_MainUI.SetActive(true);
	}

    private void Start()
    {
        Debug.Log("Useless variable," + m_ScalePS);
    }

    #region OnClick事件

    void OnClickClose()
    {
        UIMgr.CloseUI(this);

        if (CSceneBehaviour.Current != null)
        {
            WorldScene scene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (scene == null)
            {
                // In a Fairy room the host sends Ready and every other player sends Wait; any
                // other room type sends an out-equip message instead.
                if (RoomData.RoomType == CreateRoomType.Fairy)
                {
                    RoleRoomState newState = RoleRoomState.Wait;
                    GameMsg_C2S_NewChangeRoleRoomState msg = new GameMsg_C2S_NewChangeRoleRoomState();
                    msg.m_nRoomType = (byte)RoomData.RoomType;
                    if (RoomData.IsHost)
                    {
                        newState = RoleRoomState.Ready;
                    }
                    msg.m_nRoleRoomState = (byte)newState;
                    NetworkMgr.SendMsg(msg);
                }
                else
                {
                    GameMsg_C2S_OutEquip msg = new GameMsg_C2S_OutEquip();
                    msg.m_nRoomType = (byte)RoomData.RoomType;
                    NetworkMgr.SendMsg(msg);
                }
            }
        }
        
    }

    void ToLevelUp(uint itemId)
    {
        GlobalFunc.SendUmengEventName("mofa_mgf_mofjj");
        m_MainUI.SetActive(false);
        m_LevelUpCtrl.Show(itemId);
    }

    void ToReplace(uint itemId)
    {
        GlobalFunc.SendUmengEventName("mofa_mgf_mofgz");
        m_MainUI.SetActive(false);
        m_ReplaceCtrl.Show(itemId);
    }

    /// <summary>
    /// The hub buttons open the panels with item type 0, while the zone jump forwards m_itemType.
    /// </summary>
    private void OnClickReplace()
    {
        ToReplace(0);
    }
    private void OnClickLevelUp()
    {
        ToLevelUp(0);
    }

    /// <summary>
    /// Flips PlayerSetting.ShowLightEffect, applies the new value to players, then updates the
    /// label and shows a toast. The tip keys are built from the bool, e.g. ClothEffect_True and
    /// ClothEffect_True_Tips.
    /// </summary>
    private void OnClickLibrary()
    {
        bool showLightEffect = PlayerSetting.ShowLightEffect;
        PlayerSetting.ShowLightEffect = !showLightEffect;

        showLightEffect = PlayerSetting.ShowLightEffect;
        PlayerManager.ShowClothEffect(showLightEffect);
        m_LableClothEffect.text = SystemTips.GetTipsContent("ClothEffect_" + showLightEffect.ToString());

        string strToast = SystemTips.GetTipsContent("ClothEffect_" + showLightEffect.ToString() + "_Tips");
        DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(strToast);
    }

    #endregion OnClick事件

    private IEnumerator LoadBgTexture()
    {
        m_TextureBg.gameObject.SetActive(false);
        // The loader is stepped once per frame. The texture is assigned only if found, but the
        // widget is re-enabled either way.
        IEnumerator itor = ExtraLoader.LoadExtraTextureSync(m_BgTextureName);
        while (itor.MoveNext()) { yield return null; }

        Texture tex = ExtraLoader.GetExtraTexture(m_BgTextureName);
        if (tex != null)
        {
            m_TextureBg.mainTexture = tex;
        }
        m_TextureBg.gameObject.SetActive(true);
    }

    /// <summary>
    /// Clears the widget before releasing the named texture through ExtraLoader.
    /// </summary>
    private void ReleaseBgTexture()
    {
        m_TextureBg.mainTexture = null;
        ExtraLoader.ReleaseExtraTexture(m_BgTextureName, null);
    }
}
