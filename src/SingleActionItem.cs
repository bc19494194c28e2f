/*
 * Drives one pose cell in the single-action grid. InitItem takes a PoseInfo, shows it as locked or
 * unlocked, starts an async icon load and sets the new marker. Clicking an unlocked pose passes it
 * to the handler taken from SingleActionList and clears its new mark. Clicking a locked pose
 * explains the unlock condition; for item unlocks it asks to spend items, sends the unlock if
 * enough are held, and otherwise offers to open the mall cart. DestroyItem releases the icon and
 * restores the default texture.
 */
using UnityEngine;
using System;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client;
using PrideLor.Client.Common;
using System.Collections.Generic;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Pose;
using PrideLor.Client.Loader;
using PrideLor.Client.Data.Pose;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic;

public class SingleActionItem : OverlappedItemBase
{
    [SerializeField] UILabel m_LblNum;
    [SerializeField] GameObject m_Lock;
    [SerializeField] UIOverlappedContents m_OverlappedContent;
    [SerializeField] UITexture m_TexIcon;
    [SerializeField] Texture2D m_TexDefault;
    [SerializeField] GameObject m_GoLoading;
    /// <summary>
    /// Each entry pairs an unlock type with a marker object. ShowUnlock activates only the entries
    /// whose type matches the pose and hides the rest.
    /// </summary>
    [SerializeField] PoseUnlockGo[] m_UnlockSpriteArr;
    [SerializeField] Color m_UnLockedColor = Color.white;
    [SerializeField] Color m_LockedColor = Color.white;
    [SerializeField] GameObject m_GoNew;

    /// <summary>
    /// Set only through SetOverlappedItemCtrl; while it is null, clicking an unlocked pose does
    /// nothing.
    /// </summary>
    ISingleActionHandler m_Handler;
    PoseInfo m_PoseInfo;
    PoseUnLockInfoBase m_PoseUnlockInfo;
    string m_TexName;

    [Serializable]
    class PoseUnlockGo
    {
        [SerializeField] PoseUnlockType m_Type;
        [SerializeField] GameObject m_Go;

        public void Show(PoseUnlockType type)
        {
            if (null != m_Go)
                m_Go.SetActive(type == m_Type);
        }
    }

    private void OnActionClickEvent()
    {
        if (m_PoseInfo != null)
        {
            if (PrideLor.Client.Logic.Pose.PoseData.IsUnlockPos(m_PoseInfo))
            {
                if (null != m_Handler)
                {
                    m_Handler.OnPoseSingleAction(m_PoseInfo);
                    PrideLor.Client.Logic.Pose.PoseData.RemoveFromNewList(m_PoseInfo.PoseId);
                    RefreshNew(false);
                }
                
            }
            else
            {
                HandleLockPose();
            }
        }
    }

    void HandleLockPose()
    {
        if (null != m_PoseUnlockInfo)
        {
            PoseUnlockType type = m_PoseUnlockInfo.UnlockType;
            // Only StarShowLevel and Item unlocks react to a click; any other type does nothing.
            switch (type)
            {
                case PoseUnlockType.StarShowLevel:
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Pose_Fail_Lock_StarShowLevel"), null);
                    break;
                case PoseUnlockType.Item:
                    HandleItemUnlockPose();
                    break;
                default:
                    break;
            }
        }
    }

    void HandleItemUnlockPose()
    {
        PoseUnlockByItem unlockByItem = m_PoseUnlockInfo as PoseUnlockByItem;
        
            if (null != unlockByItem)
            {
                List<CItemReward> items = unlockByItem.RequireItemList;
                if (null != items)
                {
                    TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Pose_Unlock_Item", new string[] { null, GetItemsTips(items) }), 
                        OnConfirmUnlockPoseByItem, null);
                }
            }

    }

    /// <summary>
    /// Builds one entry per item from its count, the "ItemBag_Unit" text and its name, and joins
    /// the entries with the "All_DunHao" text. Null entries and items whose name lookup is empty
    /// are skipped. For example, (2, X) and (1, Y) give "2&lt;unit&gt;X&lt;sep&gt;1&lt;unit&gt;Y".
    /// Returns null for a null or empty list, or when no name resolves.
    /// </summary>
    string GetItemsTips<T>(List<T> itemList) where T : IItemBriefInfo
    {
        if (null != itemList && itemList.Count > 0)
        {
            List<string> strlist = new List<string>();

            IItemBriefInfo item = null;
            string itemName = null;
            for (int i = 0; i < itemList.Count; i++)
            {
                item = itemList[i];
                if (null != item)
                {
                    itemName = ItemDataMgr.GetItemName(item.ItemId);
                    if (!string.IsNullOrEmpty(itemName))
                    {
                        strlist.Add(item.Count + SystemTips.GetTipsContent("ItemBag_Unit") + itemName);
                    }

                }
            }

            if (strlist.Count > 0)
            {
                return string.Join(SystemTips.GetTipsContent("All_DunHao"), strlist.ToArray());
            }
        }

        return null;
    }

    void OnConfirmUnlockPoseByItem()
    {
        PoseUnlockByItem unlockByItem = m_PoseUnlockInfo as PoseUnlockByItem;
        if (null != unlockByItem)
        {
            List<CItemReward> items = unlockByItem.RequireItemList;
            if (null != items)
            {
                // The unlock is sent only when CheckItemCountEnough passes. Otherwise a second
                // prompt lists all required item names, joined with the "All_Comma" text, and its
                // Yes leads to OnConfirmBuyItem.
                if (CommonLogic.CheckItemCountEnough(items))
                {
                    if (null != m_PoseInfo)
                    {
                        PrideLor.Client.Logic.Pose.PoseData.SendUnlockPose(m_PoseInfo.PoseId);
                    }
                }
                else
                {
                    string itemNames = string.Join(SystemTips.GetTipsContent("All_Comma"),
                                                   ItemDataMgr.GetItemsNameList(items));
                    TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Pose_UnlockFail_Item", new string[] { null, itemNames }),
                                               OnConfirmBuyItem, null);
                }
            }
        }
    }

    void OnConfirmBuyItem()
    {
        PoseUnlockByItem unlockByItem = m_PoseUnlockInfo as PoseUnlockByItem;
        if (null != unlockByItem)
        {
            // Opens the mall cart with the item ids the unlock requires.
            CartControl.CallMallCart(CartControl.CartType.Chat, unlockByItem.ItemIdList);
        }
    }

    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    { 
        GlobalFunc.SetFont(gameObject);

        // The ctrl must be a SingleActionList. The item takes its grid for the overlapped content
        // and its handler for clicks.
        SingleActionList list = ctrl as SingleActionList;
        if (null != list)
        {
            m_OverlappedContent.Grid = list.Grid;
            m_Handler = list.SingleActionHandler;
        }
        else
        {
            Debug.LogError("SingleActionItem.SetOverlappedItemCtrl list can not be null");
        }
    }

    public override void InitItem(object data)
    {
        PoseInfo poseInfo = data as PoseInfo;
        // Data that is not a PoseInfo leaves the item showing its previous pose.
        if(null != poseInfo)
        {
            m_PoseInfo = poseInfo;
            m_PoseUnlockInfo = poseInfo.UnlockInfo;
            InitItem();
        }


    }

    /// <summary>
    /// Redraws from the stored pose, so the lock state, icon and new marker follow the current
    /// PoseData.
    /// </summary>
    public override void RefreshItem()
    {
        InitItem();
    }

    public override void DestroyItem()
    {
        FreeResourcesByItem();
    }

    void InitItem()
    {
        if (null != m_PoseInfo)
        {
            if (PrideLor.Client.Logic.Pose.PoseData.IsUnlockPos(m_PoseInfo))
            {
                if (null != m_Lock)
                {
                    m_Lock.SetActive(false);
                }
                if (null != m_TexIcon)
                {
                    m_TexIcon.color = m_UnLockedColor;
                }
            }
            else
            {
                if (null != m_Lock)
                {
                    m_Lock.SetActive(true);
                }
                if (null != m_TexIcon)
                {
                    m_TexIcon.color = m_LockedColor;
                }

                // The count label and unlock markers are updated only for locked poses.
                if (null != m_LblNum)
                {
                    m_LblNum.text = m_PoseInfo.Count.ToString();
                }

                ShowUnlock(m_PoseInfo.UnlockType);
            }

            // The name is kept so that FreeResourcesByItem can release the texture with the same
            // callback it was loaded with.
            m_TexName = m_PoseInfo.StrIcon;
            IconLoader.LoadTextureAsync(m_TexName, LoadIconFinish);

            RefreshNew(PrideLor.Client.Logic.Pose.PoseData.IsNew(m_PoseInfo.PoseId));
        }
    }

    void FreeResourcesByItem()
    {
        SetIcon(m_TexDefault);

        if (!string.IsNullOrEmpty(m_TexName))
            IconLoader.ReleaseTexture(m_TexName, LoadIconFinish);

        m_TexName = null;

        EnableLoadingTexture(false);
    }

    void LoadIconFinish(string name)
    {
        // A failed load falls back to m_TexDefault, and the loading indicator is hidden either
        // way.
        Texture tex = IconLoader.GetTexture(name);
        if (null != tex)
        {
            SetIcon(tex);
        }
        else
        {
            SetIcon(m_TexDefault);
        }

        EnableLoadingTexture(false);
    }

    void EnableLoadingTexture(bool isEnable)
    {
        if (null != m_GoLoading)
        {
            m_GoLoading.SetActive(isEnable);
        }
    }

    void SetIcon(Texture spName)
    {
        if (null != m_TexIcon)
        {
            m_TexIcon.mainTexture = spName;
        }
    }

    void ShowUnlock(PoseUnlockType type)
    {
        if (null != m_UnlockSpriteArr)
        {
            PoseUnlockGo spArr = null;
            for (int i = 0; i < m_UnlockSpriteArr.Length; i++)
            {
                spArr = m_UnlockSpriteArr[i];
                if (null != spArr)
                {
                    spArr.Show(type);
                }
            }
        }
    }

    private void RefreshNew(bool isShow)
    {
        if (null != m_GoNew)
            m_GoNew.SetActive(isShow);
    }
}
