/*
 * Drives the cat walk outfit-group window. On show it releases the old state, creates one hidden
 * preview player, and fills the fixed array of slot items from CatWalkEquipData inside a
 * coroutine; slot position i shows the saved group whose index is the i-th list entry. The number
 * of usable slots is MaxGroups plus the VIP privilege bonus. Slots past that are hidden, and empty
 * slots within it show an add button only for the owner during the Preparing stage. The shared
 * preview player renders every slot's snapshot and is reused for the full-screen preview. Editor
 * mode lets the owner tick slots and send a delete request, and a successful reply rebuilds the
 * list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic;
using PrideLor.Client.Network.VIP;
using PrideLor.Client.Logic.VIP;

public class CatWalkClothSetting_Control : UIWnd
{
    /// <summary>
    /// 全屏预览玩家
    /// </summary>
    [SerializeField]
    private UIFullScreenPreviewPlayer m_UIFullScreenPreviewPlayer;

    /// <summary>
    /// 进入编辑模式按钮
    /// </summary>
    [SerializeField]
    private GameObject m_BtnGoEditorMode;

    /// <summary>
    /// 全选按钮
    /// </summary>
    [SerializeField]
    private GameObject m_BtnSelectAll;

    /// <summary>
    /// 删除按钮
    /// </summary>
    [SerializeField]
    private GameObject m_BtnDelete;

    /// <summary>
    /// 列表项
    /// </summary>
    [SerializeField]
    private CatWalkClothSetting_Item[] m_listSettingItems = new CatWalkClothSetting_Item[8];

    /// <summary>
    /// Single hidden model shared by all slots and the full-screen preview; null until
    /// CreateAllItem builds it and set back to null by ReleaseAllItem.
    /// </summary>
    private PlayerBase m_playerBase;

    /// <summary>
    /// True between OnClickOpenEditorMode and CloseEditorMode; OnClickClose reads it so the first
    /// close press only leaves editor mode.
    /// </summary>
    private bool m_isEditorMode;

    /// <summary>
    /// Registered once, so each successful delete reply triggers a rebuild for as long as this
    /// window exists.
    /// </summary>
    void Start()
    {
        // 监听删除组合服务器返回消息
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_DeleteClothGroupRes, OnCatWalkDeleteClothGroup);
    }

    public override void OnShowWnd(WndData wndData)
    {
        // Only the owner of the shown groups gets the edit button.
        m_BtnGoEditorMode.SetActive(CommonLogicData.IsMainPlayer(CatWalkEquipData.RoleID));

        // Release first so any coroutine left from the last showing is stopped and its player
        // destroyed; CreateAllItem then builds a fresh player.
        ReleaseAllItem();
        base.StartCoroutine("CreateAllItem");
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        ReleaseAllItem();
        base.OnHideWnd();
    }

    private void OnCatWalkDeleteClothGroup(GameMsgBase msg)
    {
        GameMsg_S2C_TShow_DeleteClothGroupRes msg_dr = (GameMsg_S2C_TShow_DeleteClothGroupRes)msg;
        // Other results leave the list unchanged.
        if (msg_dr.m_eResult == ETShowDeleteClothGroupRes.ETShowDeleteClothGroupRes_Success)
        {
            base.StartCoroutine("CreateAllItem");
        }
    }

    private IEnumerator CreateAllItem()
    {
        LoadingMgr.ShowLoading(true);

        IEnumerator itor = null;

        // The player is created only when missing, so a rebuild after a delete reuses the existing
        // model; its gender comes from the viewed role's data.
        if (m_playerBase == null)
        {
            BriefAttr tempAttr = new BriefAttr();
            tempAttr.m_strRoleName = "CatWalkClothSetting_Player";
            tempAttr.m_bIsBoy = CatWalkEquipData.IsBoy;
            m_playerBase = PlayerManager.CreateLogic(tempAttr, true);
            itor = m_playerBase.CreatePhysics(false, PhysicsType.SmallTrigger);
            // Each nested enumerator is pumped by hand, yielding one frame per step, so the whole
            // build runs inside this single coroutine and StopAllCoroutines halts all of it.
            while (itor.MoveNext())
            {
                yield return 0;
            }
        }

        itor = RefreshAllItems();
        while (itor.MoveNext())
        {
            yield return 0;
        }

        // RefreshAllItems also toggles loading; this final hide runs after it has finished.
        LoadingMgr.ShowLoading(false);
    }

    private IEnumerator RefreshAllItems()
    {
        LoadingMgr.ShowLoading(true);

        IEnumerator itor = null;
        // Example: MaxGroups 4 and a VIP bonus of 2 give nCount 6, so slots 0 to 5 may be used and
        // 6 to 7 are hidden. If the role is not VIP or no privilege info is found, nCount stays at
        // MaxGroups.
        int nCount = CatWalkEquipData.MaxGroups;
        PlayerAttr gtRoleAttr = CommonLogicData.MainPlayer.RoleAttr;
        if (gtRoleAttr != null && gtRoleAttr.IsVIP)
        {
            CVIPPrivilegeInfo infoPrivilege = VIPData.Instance.GetVIPPrivilegeInfoByLevel(gtRoleAttr.VIPLevel);
            if (infoPrivilege != null)
            {
                nCount += infoPrivilege.m_nMaxCatWalkClothCount;
            }
        }

        int nIndex = 0;
        // The same nIndex indexes both the saved list and the slot array, so the saved list must
        // not be longer than m_listSettingItems.
        List<byte> listArrClothItem = CatWalkEquipData.ListArrClothItem;
        if (listArrClothItem != null)
        {
            while (nIndex < listArrClothItem.Count)
            {
                if (nIndex >= nCount)
                {
                    m_listSettingItems[nIndex].gameObject.SetActive(false);
                }
                else
                {
                    m_listSettingItems[nIndex].gameObject.SetActive(true);
                    m_listSettingItems[nIndex].EnableAddBtn(false);
                    // Each InitItem finishes before the next one starts, because all slots render
                    // on the same player.
                    itor = m_listSettingItems[nIndex].InitItem(listArrClothItem[nIndex], m_playerBase);
                    while (itor.MoveNext())
                    {
                        yield return 0;
                    }
                }
                ++nIndex;
            }
        }
        // Clears the remaining slots. Example: 3 saved groups, nCount 6 and 8 slots make slots 3
        // to 5 add slots for the owner in Preparing and hide slots 6 to 7; in other cases slots 3
        // to 5 are hidden too.
        while (nIndex < m_listSettingItems.Length)
        {
            m_listSettingItems[nIndex].ReleaseItem();
            if (nIndex >= nCount)
            {
                m_listSettingItems[nIndex].gameObject.SetActive(false);
            }
            else if (CommonLogicData.IsMainPlayer(CatWalkEquipData.RoleID)
                    && CatWalkData.TimeStage == CatWalkTimeStage.Preparing)
            {
                m_listSettingItems[nIndex].gameObject.SetActive(true);
                m_listSettingItems[nIndex].EnableAddBtn(true);
            }
            else
            {
                m_listSettingItems[nIndex].gameObject.SetActive(false);
            }
            ++nIndex;
        }

        LoadingMgr.ShowLoading(false);
    }

    /// <summary>
    /// 全屏预览自己的模型
    /// </summary>
    /// <param name="dicCloth"></param>
    public void CallShowFullScreenPreview(Dictionary<ItemCloth_Type, CEquipItem> dicCloth)
    {
        // Runs as a coroutine on this window, so ReleaseAllItem's StopAllCoroutines stops it as
        // well.
        base.StartCoroutine("ChangeClothAndShowFullScreenPreview", dicCloth);
    }

    /// <summary>
    /// 更换衣服并显示全屏的预览图
    /// </summary>
    /// <param name="dicCloths"></param>
    /// <returns></returns>
    private IEnumerator ChangeClothAndShowFullScreenPreview(Dictionary<ItemCloth_Type, CEquipItem> dicCloths)
    {
        // Reverting clears the parts left by the last slot snapshot, so only this group's pieces
        // appear. This needs m_playerBase to have been created by CreateAllItem.
        IEnumerator itor = m_playerBase.RevertBodyAsync();
        while (itor.MoveNext())
        {
            yield return 0;
        }

        if (dicCloths != null)
        {
            foreach (KeyValuePair<ItemCloth_Type, CEquipItem> kv in dicCloths)
            {
                // The resource name is the item's atlas plus ".clh". The body slot comes from
                // GetClothPos, not from the dictionary key.
                string partResName = kv.Value.m_ItemInfo.m_strAtlas + ".clh";
                itor = m_playerBase.LoadBodyPartAsync(kv.Value.m_ItemInfo.m_nType, (ItemCloth_Type)(kv.Value.m_ItemInfo.GetClothPos()), partResName);
                while (itor.MoveNext())
                {
                    yield return 0;
                }
            }
        }

        m_UIFullScreenPreviewPlayer.ShowPlayer(m_playerBase);
    }

    /// <summary>
    /// 点击了编辑模式按钮
    /// </summary>
    private void OnClickOpenEditorMode()
    {
        EnableEditorMode(true);
        m_BtnGoEditorMode.SetActive(false);
        m_BtnSelectAll.SetActive(true);
        m_BtnDelete.SetActive(true);
    }

    /// <summary>
    /// 关闭编辑模式
    /// </summary>
    private void CloseEditorMode()
    {
        EnableEditorMode(false);
        m_BtnGoEditorMode.SetActive(true);
        m_BtnSelectAll.SetActive(false);
        m_BtnDelete.SetActive(false);
    }

    /// <summary>
    /// 完成编辑模式
    /// </summary>
    private void OnClickFinishEditorMode()
    {
        // Collects the group index of each ticked slot, not its array position. The request is
        // sent even when nothing is ticked.
        List<byte> listArrIndex = new List<byte>();
        for (int i = 0; i < m_listSettingItems.Length; i++)
        {
            if (m_listSettingItems[i].IsBeChoose)
            {
                listArrIndex.Add(m_listSettingItems[i].IndexID);
            }
        }

        // Starts waiting for either the delete reply or the VIP variant; only the delete reply has
        // a handler here.
        NetworkMgr.SendMsg(new GameMsg_C2S_TShow_DeleteClothGroup
        {
            m_listGroups = listArrIndex
        }
        );
        //等待服务器返回
        MsgWaitMgr.StartWaiting(new GameMsgType[] {
            GameMsgType.MSG_S2C_TShow_DeleteClothGroupRes,
            GameMsgType.MSG_S2C_TShow_DeleteClothGroupByVIP
        });

        // Editor mode closes at once, without waiting for the reply.
        CloseEditorMode();
    }

    /// <summary>
    /// 勾选全部Item
    /// </summary>
    private void OnClickSelectAllItem()
    {
        // Unlike EnableEditorMode, this does not check whether a slot shows a group, so every
        // slot's checkbox is ticked.
        for (int i = 0; i < m_listSettingItems.Length; i++)
        {
            m_listSettingItems[i].EnableHook(true);
        }
    }

    /// <summary>
    /// 设置编辑模式
    /// </summary>
    /// <param name="isEnable"></param>
    private void EnableEditorMode(bool isEnable)
    {
        m_isEditorMode = isEnable;
        for (int i = 0; i < m_listSettingItems.Length; i++)
        {
            // Slots that show no group ignore this call (see the item's EnableEditorMode).
            m_listSettingItems[i].EnableEditorMode(isEnable);
        }
    }

    /// <summary>
    /// 将所有Item释放
    /// </summary>
    private void ReleaseAllItem()
    {
        // Stops any build or preview coroutine before the player it uses is destroyed. The destroy
        // runs on MainCoroutine, so later stops on this window do not cut it short.
        base.StopAllCoroutines();
        if (m_playerBase != null)
        {
            MainCoroutine.mainCoroutine.StartCoroutine(m_playerBase.DestroyPlayer());
            m_playerBase = null;
        }
        for (int i = 0; i < m_listSettingItems.Length; i++)
        {
            m_listSettingItems[i].ReleaseItem();
        }
    }

    /// <summary>
    /// 点击关闭按钮处理
    /// </summary>
    private void OnClickClose()
    {
        // The second close clears the shared cat walk equip data before hiding the window.
        if (m_isEditorMode)
        {
            CloseEditorMode();
        }
        else
        {
            CatWalkEquipData.ReleaseData();
            UIMgr.HideUI(UIID);
        }
    }
}
