/*
 * Shows the result of a cloth effect level-up or replacement. On show, a coroutine rebuilds a part
 * preview player and turns on the effect that matches the result type. It then loads the main
 * player's cloth of the requested type, with the new effect, into the preview. The window becomes
 * ready only when that item is found; hiding destroys the player and broadcasts
 * Close_ClothEffectSuc.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Cloth;
using PrideLor.Client.Network.Item;

public class UIClothEffectSucCtrl : UIWnd {

    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_clotheffectsuc;
        }
    }

    [SerializeField]
    ClothEffect_PreviewCtrl m_Preview;

    [SerializeField]
    GameObject m_EffectLevelUp;

    [SerializeField]
    GameObject m_EffectReplace;

    private PartPlayer m_PartPlayer;

    public override void OnShowWnd(WndData wndData)
    {
        // wndData must be non-null here because ExData is read before the coroutine starts.
        StartCoroutine("PrepareWnd", wndData.ExData);
    }

    public override void OnHideWnd()
    {
        DestroyPlayer();

        Messenger.Broadcast("Close_ClothEffectSuc");
        base.OnHideWnd();
    }

    private IEnumerator PrepareWnd(object exData)
    {
        // Destroys any player left from an earlier show before creating a new one.
        DestroyPlayer();

        m_PartPlayer = PartPlayer.CreatePartPlayer();
        ClothEffectSucWndParm parm = exData as ClothEffectSucWndParm;
        if (parm != null)
        {
            m_EffectLevelUp.SetActive(false);
            m_EffectReplace.SetActive(false);
            if (parm.m_SucType == ClothEffectSucType.LevelUp)
            {
                m_EffectLevelUp.SetActive(true);
            }
            else if (parm.m_SucType == ClothEffectSucType.Replace)
            {
                m_EffectReplace.SetActive(true);
            }

           
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (mainPlayer != null && mainPlayer.RoleItem != null)
            {
                CItemBase kItem = mainPlayer.RoleItem.GetItemByType(parm.m_ItemType);
                if (kItem != null)
                {
                    string partRes = kItem.ItemInfo.m_strAtlas + ".clh";
                    IEnumerator itor = m_PartPlayer.Load(kItem.ItemInfo.m_ClothColor, 
                        partRes, 
                        (ItemCloth_Type)kItem.ItemInfo.GetClothPos(), 
                        parm.m_EffectId, 
                        mainPlayer.RoleAttr.IsBoy);
                    // Steps the load enumerator once per frame, so loading runs inside this
                    // coroutine across several frames.
                    while (itor.MoveNext()) { yield return null; }

                    m_Preview.Show((ItemCloth_Type)kItem.ItemInfo.GetClothPos(), m_PartPlayer, 10);

                    // ReadyShow is set only on this path; a missing parameter, player or item
                    // leaves the window unready.
                    ReadyShow = true;
                }
            }
            else
            {
                Debug.LogError("UIClothEffectSucCtrl PrepareWnd, NewPlayer can not be null.");
            }
        }

    }

    private void DestroyPlayer()
    {
        if (m_PartPlayer != null)
        {
            m_PartPlayer.DestroyPlayer();
            m_PartPlayer = null;
        }
    }

    #region 按钮事件
    void OnClickClose()
    {
        UIMgr.CloseUI(this);
    }
    #endregion
}
