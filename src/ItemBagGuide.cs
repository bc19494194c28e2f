using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;

/// <summary>
/// The item bag guide: arrange the bag by long press, move the guide item to storage, finish, then
/// the same from the storage side. Steps on an item are drawn by the item itself (it asks for
/// ShowGuideWith*); the other steps point at the dock given for them.
/// </summary>
public class ItemBagGuide : MonoBehaviour, IFunctionHandler
{
    /// <summary>
    /// Step numbers form the tip keys: ItemBagGuideTips_1 for Begin, and so on.
    /// </summary>
    public enum ItemBagGuideStep : byte
    {
        None = 0,
        Begin,
        BagStartLongPress,
        MoveItemToStorage,
        CancelMove,
        BagArrangeFinish,
        SwitchToStorage,
        StorageStartLongPress,
        MoveItemToBag,
        StorageArrangeFinish,
        SwitchToBag,
        Max,
    }

    [System.Serializable]
    public class StepDock
    {
        public ItemBagGuideStep m_Step;
        public Transform m_Node;
        public GuideArrowDir m_ArrowDir;
    }

    /// <summary>
    /// Item type id of the item the guide moves.
    /// </summary>
    [SerializeField]
    private uint m_GuideItem = 0;
    [SerializeField]
    private StepDock[] m_StepDocks = null;

    private ItemBagGuideStep m_CurStep = ItemBagGuideStep.None;

    public ItemBagGuideStep mCurStep
    {
        get { return m_CurStep; }
    }

    public uint GuideItem
    {
        get { return m_GuideItem; }
    }

    public void OnGuideContinue()
    {
        if (m_CurStep != ItemBagGuideStep.None)
        {
            NoticeShowGuide(m_CurStep + 1);
        }
    }

    public void OnGuideStop()
    {
        EndGuide();
    }

    /// <summary>
    /// True while the main player has not finished the item bag guide.
    /// </summary>
    public bool NeedGuideItemBag()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player == null || player.RoleAttr == null)
        {
            return false;
        }
        return !player.RoleAttr.HasFinishGuide(GuideType.ItemBagGuide);
    }

    /// <summary>
    /// replay: started from the help button, so the server is not told again.
    /// </summary>
    public void StartGuide(bool replay)
    {
        if (!replay && NeedGuideItemBag())
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_RequestGuideFinish { mGuideType = (uint)GuideType.ItemBagGuide });
        }
        NoticeShowGuide(ItemBagGuideStep.Begin);
    }

    public void EndGuide()
    {
        m_CurStep = ItemBagGuideStep.None;
        DynamicPrefabMgr.Instance.FunctionGuide.Detach();
    }

    public void ShowGuideWithLongPrees(Transform node, Vector3 screenTL, Vector3 screenBR, GuideArrowDir arrowDir, GameLayer layer)
    {
        DynamicPrefabMgr.Instance.FunctionGuide.ShowGuideWithLongPress(GetGuideTips(), false, this, node, screenTL, screenBR, arrowDir, layer, false, Vector3.zero);
    }

    public void ShowGuideWithFinger(Transform node, Vector3 screenTL, Vector3 screenBR, GuideArrowDir arrowDir, GameLayer layer)
    {
        DynamicPrefabMgr.Instance.FunctionGuide.ShowGuideWithFinger(GetGuideTips(), false, this, node, screenTL, screenBR, arrowDir, layer, false, Vector3.zero);
    }

    public void ShowGuideWithArrow(Transform node, GuideArrowDir arrowDir, GameLayer layer)
    {
        DynamicPrefabMgr.Instance.FunctionGuide.ShowGuideWithArrow(GetGuideTips(), false, this, node, arrowDir, layer, GetAddTxt());
    }

    private void NoticeShowGuide(ItemBagGuideStep step)
    {
        m_CurStep = step;
        if (step >= ItemBagGuideStep.Max)
        {
            EndGuide();
            return;
        }

        DynamicPrefabMgr.Instance.FunctionGuide.Detach();
        if (step == ItemBagGuideStep.Begin)
        {
            DynamicPrefabMgr.Instance.FunctionGuide.ShowGuide(GetGuideTips(), false, this, GetAddTxt());
            return;
        }

        StepDock dock = GetDock(step);
        if (dock != null && dock.m_Node != null)
        {
            ShowGuideWithArrow(dock.m_Node, dock.m_ArrowDir, GameLayer.UI);
        }
        // The bag redraws its slots so the guided item shows its own hint.
        Messenger<ItemBagGuideStep>.Broadcast("ItemBagShowGuide", step, MessengerMode.DONT_REQUIRE_LISTENER);
    }

    private StepDock GetDock(ItemBagGuideStep step)
    {
        if (m_StepDocks != null)
        {
            for (int i = 0; i < m_StepDocks.Length; i++)
            {
                if (m_StepDocks[i] != null && m_StepDocks[i].m_Step == step)
                {
                    return m_StepDocks[i];
                }
            }
        }
        return null;
    }

    private string GetGuideTips()
    {
        return SystemTips.GetTipsContent("ItemBagGuideTips_" + (int)m_CurStep);
    }

    private string GetAddTxt()
    {
        if (m_CurStep + 1 < ItemBagGuideStep.Max)
        {
            return SystemTips.GetTipsContent("FunctionGuide_Continue");
        }
        return SystemTips.GetTipsContent("FunctionGuide_End");
    }
}
