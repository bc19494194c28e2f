/*
 * Shows a cloth-effect suit on a temporary player model. Show fills the panel from a node in a
 * linked list of suits and creates a new player; a coroutine then builds physics, puts on the
 * preview clothes, attaches the first level's effects and loads a pose animation before it binds
 * the UI role camera. Level items call RefreshClothEffectItem to swap effects, and the next and
 * previous buttons walk the list and reload clothes and effects on the same model.
 * m_InLoadingClothEffect is shared state: while effects attach it blocks level changes and suit
 * navigation. Like and dislike counts arrive in a server reply, change locally on each click and
 * send a request, and the current level's related item IDs drive the buy button.
 */
using PrideLor.Client;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Cloth;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Cloth;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.ObjectPosition;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Handbook;
using PrideLor.Client.Network.Mall;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClothEffect_DetailPreview : NetMonoBehaviour
{
    [SerializeField]
    private ClothEffect_DetailItem[] m_ArrayItem = new ClothEffect_DetailItem[8];
    [SerializeField]
    private Camera m_MainCamera;
    [SerializeField]
    private PlayerScrutinizeControl m_PlayerControl;
    /// <summary>
    /// The world positions of this and m_PlayerBR are passed to CreateUIRoleCamera each time the
    /// role camera is rebuilt.
    /// </summary>
    [SerializeField]
    private Transform m_PlayerTL;
    [SerializeField]
    private Transform m_PlayerBR;
    [SerializeField]
    private GameObject m_Loading;
    [SerializeField]
    private GameObject m_GoLevelGroup;
    [SerializeField]
    private UILabel mLabelName;
    [SerializeField]
    private UILabel mLabelDesc;
    [SerializeField]
    private UIDraggablePanel mDescDraggablePanel;
    [SerializeField]
    private HandbookUI_Ctrl mHandbookUICtrl;
    [SerializeField]
    private UILabel mLabelHelp;
    [SerializeField]
    private UILabel mLabelLikeAmount;
    [SerializeField]
    private UILabel mLabelDislikeAmount;
    [SerializeField]
    private HandbookDetailOptionBtn mBtnLike;
    [SerializeField]
    private HandbookDetailOptionBtn mBtnDislike;
    [SerializeField]
    private HandbookUI_FullShowPlayer m_FullShow;
    [SerializeField]
    private GameObject m_BtnPrecious;
    [SerializeField]
    private GameObject m_BtnNext;
    [SerializeField]
    private UIImageButton m_BtnBuy;
    [SerializeField]
    private PlayMakerFSM m_FsmStoneAttr;
    /// <summary>
    /// Non-zero related item IDs of the current level's filtered effects, rebuilt by
    /// GetEffectRelatedItemID and handed to the mall cart on buy.
    /// </summary>
    private List<uint> m_ListRelatedItemID = new List<uint>();

    private PlayerBase m_Player;
    private uint m_SuitId;
    private bool m_IsBoy;

    private ClothEffectSuitMgr m_SuitMgr;

    private ClothEffect_DetailItem m_SelectItem;

    private int mLikeAmount;
    private int mDislikeAmount;
    /// <summary>
    /// Current suit in the shared list; its Previous and Next drive the navigation buttons.
    /// </summary>
    private LinkedListNode<ClothEffectSuitData> m_LinkedListNode;

    /// <summary>
    /// Set only while AttatcClothEffect runs. Show clears it because Hide deactivates the object,
    /// which stops running coroutines and could leave it set.
    /// </summary>
    private bool m_InLoadingClothEffect = false;

    /// <summary>
    /// Cast to byte as mType of the set-state request; only Like and Dislike are passed here.
    /// </summary>
    private enum OptionType : byte
    {
        None = 0,
        Like = 1,
        Dislike = 2,
        End = 3,
    }

    /// <summary>
    /// Write-only; toggles the loading indicator around the coroutines that rebuild the model.
    /// </summary>
    private bool Loading
    {
        set
        {
            m_Loading.SetActive(value);
        }
    }

    /// <summary>
    /// The order matters: _InitUI must set m_SuitMgr before GetFirstLevel reads it, and the old
    /// model is destroyed before a new one is made.
    /// </summary>
    public void Show(LinkedListNode<ClothEffectSuitData> suitDataNode, bool isBoy)
    {
        m_InLoadingClothEffect = false;
        this.gameObject.SetActive(true);
        m_GoLevelGroup.SetActive(true);
        m_IsBoy = isBoy;

        //初始化面板
        _InitUI(suitDataNode);

        // Returns 0 when the suit has no manager or no levels.
        ushort firstLevel = GetFirstLevel();
        GetEffectRelatedItemID(firstLevel);

        // 销毁角色
        DestroyPlayer();

        //创建角色
        m_Player = CreateNewPlayer();

        // Stops a build still running from an earlier Show so that only one coroutine drives the
        // new player.
        StopCoroutine("CreatePlayerPhysics");
        StartCoroutine("CreatePlayerPhysics");
    }

    /// <summary>
    /// Deactivating the object stops its coroutines; clearing the selection lets the next Show
    /// reselect the first level.
    /// </summary>
    public void Hide()
    {
        m_SelectItem = null;
        this.gameObject.SetActive(false);
        m_GoLevelGroup.SetActive(false);

        DestroyPlayer();
    }

    /// <summary>
    /// Called by level items, which InitItem hands this panel. The related IDs and the buy button
    /// update at once, before the coroutine checks the loading flag.
    /// </summary>
    public void RefreshClothEffectItem(ClothEffect_DetailItem item)
    {
        GetEffectRelatedItemID(item.Level);
        StartCoroutine("RefreshClothEffect", item);
    }

    /// <summary>
    /// Does nothing while effects are attaching or when the same level is chosen again; otherwise
    /// it moves the highlight and attaches that level's effects.
    /// </summary>
    private IEnumerator RefreshClothEffect(ClothEffect_DetailItem item)
    {
        if (m_InLoadingClothEffect == false)
        {
            if (item != null)
            {
                // m_SelectItem is null after _InitUI, so the first item offered for a new suit is
                // always applied.
                if (m_SelectItem == null || m_SelectItem.Level != item.Level)
                {
                    //步骤1: 改变按钮状态
                    if (m_SelectItem != null)
                    {
                        m_SelectItem.OnChooseItem(false);
                    }
                    m_SelectItem = item;
                    item.OnChooseItem(true);

                    // A filtered copy of the level's effects, or null when the level is unknown.
                    List<ClothEffectInfo> listClothEffectInfo = GetCurClothEffectInfo(item.Level);

                    if (listClothEffectInfo != null)
                    {
                        // Drives the nested enumerator by hand and yields one frame per step, so
                        // it runs inside this coroutine.
                        IEnumerator itor = AttatcClothEffect(listClothEffectInfo);

                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }
                }
            }
            else
            {
                Debug.LogError("ClothEffect_DetailItem is null,please check logic");
            }
        }

    }
    /// <summary>
    /// Resets the selection and hides the navigation buttons until SetBtnState runs after loading.
    /// With a null node or a null SuitInfo, the suit fields keep their previous values.
    /// </summary>
    private void _InitUI(LinkedListNode<ClothEffectSuitData> suitDataNode)
    {
        m_SelectItem = null;

        m_BtnPrecious.SetActive(false);
        m_BtnNext.SetActive(false);

        if (suitDataNode != null)
        {
			if(suitDataNode.Value.SuitInfo!=null)
			{
	            m_LinkedListNode = suitDataNode;
	            m_SuitId = suitDataNode.Value.SuitInfo.m_SuitID;
	            m_SuitMgr = StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.GetSuitMgr(suitDataNode.Value.SuitInfo.m_SuitID);

	            // Zeroed until the server reply overwrites them.
	            mLikeAmount = 0;
	            mDislikeAmount = 0;
	            mBtnLike.SetOptionState(false);
	            mBtnDislike.SetOptionState(false);

	            mLabelName.text = suitDataNode.Value.SuitInfo.m_strName;
	            mLabelDesc.text = suitDataNode.Value.SuitInfo.m_strDesc;
	            mDescDraggablePanel.ResetPosition();

	            // InitItem and InitLabel rely on m_SuitMgr and the counts set above.
	            InitItem();
	            InitLabel();
	            // The reply is handled by OnGetClothEffectPersonalInfo.
	            RequestSuitPersonalInfo();
			}

        }
    }

    private void RequestSuitPersonalInfo()
    {
        GameMsg_C2S_RequestClothEffectPersonalInfo msg = new GameMsg_C2S_RequestClothEffectPersonalInfo();
        msg.mClothEffectSuitId = m_SuitId;
        NetworkMgr.SendMsg(msg);
    }
    /// <summary>
    /// Start runs once per instance, so each processor is registered once.
    /// </summary>
    private void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestClothEffectPersonalInfo, OnGetClothEffectPersonalInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestSetClothEffectState, OnGetClothEffectState);
    }


    /// <summary>
    /// Replaces the local counts and button states with the server's values; the unsigned amounts
    /// are cast to int.
    /// </summary>
    private void OnGetClothEffectPersonalInfo(GameMsgBase msg)
    {
        GameMsg_S2C_RequestClothEffectPersonalInfo call = msg as GameMsg_S2C_RequestClothEffectPersonalInfo;
        if (call == null)
        {
            return;
        }

        mLikeAmount = (int)call.mLikeAmount;
        mDislikeAmount = (int)call.mDislikeAmount;

        mBtnLike.SetOptionState(call.mLike);
        mBtnDislike.SetOptionState(call.mDislike);

        InitLabel();
    }

    private void OnGetClothEffectState(GameMsgBase msg)
    {
        GameMsg_S2C_RequestSetClothEffectState call = msg as GameMsg_S2C_RequestSetClothEffectState;
        if (call == null)
        {
            return;
        }
    }



    /// <summary>
    /// Assigns levels to slots in the key enumeration order. Example: 3 levels show slots 0–2 and
    /// hide 3–7; with 10 levels all 8 slots show, index reaches 10 and the hiding loop never runs.
    /// </summary>
    private void InitItem()
    {
        int index = 0;
        if (m_SuitMgr != null)
        {
            foreach (ushort level in m_SuitMgr.DicClothEffectInfo.Keys)
            {
                if (index < m_ArrayItem.Length)
                {
                    m_ArrayItem[index].gameObject.SetActive(true);
                    m_ArrayItem[index].InitItem(level, this);
                }
                index++;
            }
        }

        for (; index < m_ArrayItem.Length; index++)
        {
            m_ArrayItem[index].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the first slot whose Level matches, or null, which RefreshClothEffect logs as an
    /// error.
    /// </summary>
    private ClothEffect_DetailItem GetDetailItem(ushort level)
    {
        ClothEffect_DetailItem detailItem = null;

        for (int i = 0; i < m_ArrayItem.Length; i++)
        {
            if (m_ArrayItem[i].Level == level)
            {
                detailItem = m_ArrayItem[i];
                break;
            }
        }

        return detailItem;
    }

    /// <summary>
    /// Takes the first key in the dictionary's enumeration order.
    /// </summary>
    private ushort GetFirstLevel()
    {
        ushort firstLevel = 0;
        if (m_SuitMgr != null)
        {
            foreach (ushort level in m_SuitMgr.DicClothEffectInfo.Keys)
            {
                //取第一等级
                firstLevel = level;

                break;
            }
        }

        return firstLevel;
    }
    /// <summary>
    /// Creates an unnamed model of the preview gender. The position registered here is released in
    /// DestroyPlayer with the same position.
    /// </summary>
    private PlayerBase CreateNewPlayer()
    {
        BriefAttr roleInfo = new BriefAttr();

        roleInfo.m_strRoleName = string.Empty;
        roleInfo.m_bIsBoy = m_IsBoy;
        PlayerBase player = PlayerManager.CreateLogic(roleInfo);
        player.cachedTransform.position = ObjectPositionData.RegistModelPosition();

        return player;
    }
    /// <summary>
    /// Strict order: physics, clothes, effects, pose animation, and only then the camera and style,
    /// with the loading indicator shown throughout.
    /// </summary>
    private IEnumerator CreatePlayerPhysics()
    {
        Loading = true;

        IEnumerator itor = m_Player.CreatePhysics(false,PrideLor.Client.Common.PhysicsType.NoConvert);

        while (itor.MoveNext())
        {
            yield return null;
        }

        itor = LoadCloth();
        while (itor.MoveNext())
        {
            yield return null;
        }

        itor = LoadClothEffect();
        while (itor.MoveNext())
        {
            yield return null;
        }

        itor = AnimationLoader.LoadHandbookPoseAnimation(m_IsBoy);

        while (itor.MoveNext())
        {
            yield return null;
        }

        m_Player.CreateUIRoleCamera(m_PlayerTL.position, m_PlayerBR.position, m_MainCamera);
        m_PlayerControl.TargetPlayer = m_Player;
        m_Player.CurrentStyle = PlayerStyleType.Handbook;

        // Navigation buttons appear only after everything has loaded.
        SetBtnState();
        Loading = false;
    }
    /// <summary>
    /// Loads each part from GetCloth one after another, using the item's atlas name plus ".clh" as
    /// the resource. Parts whose item info is missing, or any part when there is no player, are
    /// skipped.
    /// </summary>
    private IEnumerator LoadCloth()
    {
        IEnumerator itor = null;
        Dictionary<ItemCloth_Type, uint> dic = GetCloth();
        foreach (ItemCloth_Type clothType in dic.Keys)
        {
            PrideLor.Client.Data.Item.CItemInfo itemInfo = StaticData.ItemDataMgr.GetByID(dic[clothType]);
            if (itemInfo != null && m_Player != null)
            {
                string partResName = itemInfo.m_strAtlas + ".clh";

                itor = m_Player.LoadBodyPartAsync(dic[clothType], clothType, partResName, null);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
    }

    /// <summary>
    /// RefreshClothEffect highlights the first level's item and, when it accepts it, attaches that
    /// level's effects; the list fetched before it is then attached again by AttatcClothEffect.
    /// </summary>
    private IEnumerator LoadClothEffect()
    {
        ushort firstLevel = GetFirstLevel();
        List<ClothEffectInfo> listClothEffectInfo = GetCurClothEffectInfo(firstLevel);

        IEnumerator itor = RefreshClothEffect(GetDetailItem(firstLevel));

        while (itor.MoveNext())
        {
            yield return null;
        }

        if (listClothEffectInfo != null)
        {
            itor = AttatcClothEffect(listClothEffectInfo);

            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }
    /// <summary>
    /// Copies the level's list so that the removals in HandleClothEffectList never alter the static
    /// data; returns null when the level is absent.
    /// </summary>
    private List<ClothEffectInfo> GetCurClothEffectInfo(ushort level)
    {
        List<ClothEffectInfo> listClothEffectInfo = null;

        if (m_SuitMgr != null && m_SuitMgr.DicClothEffectInfo.ContainsKey(level))
        {
            listClothEffectInfo = new List<ClothEffectInfo>(m_SuitMgr.DicClothEffectInfo[level]);
            HandleClothEffectList(listClothEffectInfo);
        }

        return listClothEffectInfo;
    }

    /// <summary>
    /// Drops effects for parts the preview model's gender does not wear: the suit part for boys,
    /// gloves and face for girls. With no main player nothing is removed.
    /// </summary>
    private void HandleClothEffectList(List<ClothEffectInfo> clothEffectList)
    {
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        // Matches are collected and removed after the loop, so indices don't shift while
        // iterating.
        List<ClothEffectInfo> removeList = new List<ClothEffectInfo>();
        // Filtering needs a main player with RoleAttr, but the gender tested is the preview's
        // m_IsBoy.
        if (mainPlayer != null && mainPlayer.RoleAttr != null)
        {
            for (int i = 0; i < clothEffectList.Count; ++i)
            {
                if (m_IsBoy == true)
                {
                    if (clothEffectList[i].m_ItemClothType == (ushort)ItemCloth_Type.ItemCloth_Type_Suit)
                    {
                        removeList.Add(clothEffectList[i]);
                    }
                }
                else
                {
                    if (clothEffectList[i].m_ItemClothType == (ushort)ItemCloth_Type.ItemCloth_Type_Gloves ||
                        clothEffectList[i].m_ItemClothType == (ushort)ItemCloth_Type.ItemCloth_Type_Face)
                    {
                        removeList.Add(clothEffectList[i]);
                    }
                }
            }
        }
        for (int i = 0; i < removeList.Count; ++i)
        {
            clothEffectList.Remove(removeList[i]);
        }
    }

    /// <summary>
    /// Loads each effect in sequence by its ID and part type, and holds m_InLoadingClothEffect for
    /// the whole run.
    /// </summary>
    private IEnumerator AttatcClothEffect(object o)
    {
        m_InLoadingClothEffect = true;
        List<ClothEffectInfo> listClothEffect = o as List<ClothEffectInfo>;
        IEnumerator itor = null;

        if (m_Player != null)
        {
            for (int i = 0; i < listClothEffect.Count;i++)
            {
                itor = m_Player.LoadClothEffect(listClothEffect[i].m_EffectID, (ItemCloth_Type)listClothEffect[i].m_ItemClothType);

                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
        // Reached only if the enumeration finishes; stopped early, the flag stays set until Show
        // clears it.
        m_InLoadingClothEffect = false;
    }

    /// <summary>
    /// Maps each cloth slot to a preview item: girls get a Suit, boys get Body and Leg. Returns an
    /// empty map when there is no preview cloth.
    /// </summary>
    private Dictionary<ItemCloth_Type, uint> GetCloth()
    {
        Dictionary<ItemCloth_Type, uint> dic = new Dictionary<ItemCloth_Type, uint>();

        ClothEffectPreviewCloth cloth = GetPreviewCloth();
        if (cloth != null)
        {

            dic.Add(ItemCloth_Type.ItemCloth_Type_Hair, cloth.m_ItemHair);
            dic.Add(ItemCloth_Type.ItemCloth_Type_Face, cloth.m_ItemFace);
            dic.Add(ItemCloth_Type.ItemCloth_Type_Feet, cloth.m_ItemShoes);
            dic.Add(ItemCloth_Type.ItemCloth_Type_Skin, cloth.m_ItemSkin);
            dic.Add(ItemCloth_Type.ItemCloth_Type_Gloves, cloth.m_ItemGloves);
            if (m_IsBoy == false)
            {
                dic.Add(ItemCloth_Type.ItemCloth_Type_Suit, cloth.m_ItemSuit);
            }
            else
            {
                dic.Add(ItemCloth_Type.ItemCloth_Type_Body, cloth.m_ItemBody);
                dic.Add(ItemCloth_Type.ItemCloth_Type_Leg, cloth.m_ItemLeg);
            }
        }

        return dic;
    }

    /// <summary>
    /// Reads the color info with key 1 and returns its boy or girl outfit, or null when that entry
    /// is missing.
    /// </summary>
    private ClothEffectPreviewCloth GetPreviewCloth()
    {
        ClothEffectColorInfo colorInfo = StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectColorInfo(1);
        if (colorInfo != null)
        {
            if (m_IsBoy)
            {
                return colorInfo.m_BoyCloth;
            }
            else
            {
                return colorInfo.m_GirlCloth;
            }
        }

        return null;
    }

    private void OnClickClose()
    {
        Hide();
    }

    /// <summary>
    /// The change is taken from the state before toggling. Example: button off with 5 likes gives
    /// 6, sends state true and turns the button on; pressing again gives 5 and sends false.
    /// </summary>
    private void OnClickLike()
    {
        int opAmount = mBtnLike.State ? -1 : 1;
        mLikeAmount += opAmount;
        RequestSetOption(!mBtnLike.State, OptionType.Like);
        mBtnLike.SetOptionState(!mBtnLike.State);
        InitLabel();
    }

    /// <summary>
    /// Same toggle rule as OnClickLike, applied to the dislike count and button.
    /// </summary>
    private void OnClickDislike()
    {
        int opAmount = mBtnDislike.State ? -1 : 1;

        mDislikeAmount += opAmount;
        RequestSetOption(!mBtnDislike.State, OptionType.Dislike);
        mBtnDislike.SetOptionState(!mBtnDislike.State);
        InitLabel();
    }

    private void OnClickShare()
    {
        PhotoCaptureControl.AutoPhoto();
    }

    /// <summary>
    /// The help label's text is used as the tip key.
    /// </summary>
    private void OnClickHelp()
    {
        string content =SystemTips.GetTipsContent(mLabelHelp.text);
        mHandbookUICtrl.ShowHelp(content);
    }


    private void InitLabel()
    {
        mLabelLikeAmount.text = AmoutToString(mLikeAmount);
        mLabelDislikeAmount.text = AmoutToString(mDislikeAmount);
    }

    /// <summary>
    /// Sends nothing while m_SuitId is 0; the local count and button still change.
    /// </summary>
    private void RequestSetOption(bool state, OptionType type)
    {
        if (m_SuitId != 0)
        {
            GameMsg_C2S_RequestSetClothEffectState msg = new GameMsg_C2S_RequestSetClothEffectState();
            msg.mClothEffectSuitId = m_SuitId;
            msg.mType = (byte)type;
            msg.mState = state;
            NetworkMgr.SendMsg(msg);
        }
    }

    /// <summary>
    /// Clamps the display. Example: -3 gives "0", 123456789 gives "99999999+", 42 gives "42".
    /// </summary>
    private string AmoutToString(int amount)
    {
        if (amount <= 0)
        {
            return "0";
        }
        else if (amount > 99999999)
        {
            return "99999999+";
        }

        return amount.ToString();
    }

    /// <summary>
    /// The role camera is destroyed before the model goes to the full view; OnFullShowBack rebuilds
    /// it with the same setup CreatePlayerPhysics ends with.
    /// </summary>
    private void OnClickFull()
    {
        if (m_Player != null)
        {
            m_Player.DestroyUIRoleCamera();
            m_FullShow.ShowPlayer(m_Player, OnFullShowBack);
        }
    }

    private void OnFullShowBack()
    {
        if (m_Player != null)
        {
            m_Player.CreateUIRoleCamera(m_PlayerTL.position, m_PlayerBR.position, m_MainCamera);
            m_PlayerControl.TargetPlayer = m_Player;
            m_Player.CurrentStyle = PlayerStyleType.Handbook;
        }
    }

    /// <summary>
    /// Ignored while effects are attaching.
    /// </summary>
    private void OnClickNext()
    {
        if (m_InLoadingClothEffect == false && m_LinkedListNode != null)
        {
            LinkedListNode<ClothEffectSuitData> node = m_LinkedListNode.Next;
            OnRefreshClothEffect(node);
        }
    }

    private void OnClickPrevious()
    {
        if (m_InLoadingClothEffect == false && m_LinkedListNode != null)
        {
            LinkedListNode<ClothEffectSuitData> node = m_LinkedListNode.Previous;
            OnRefreshClothEffect(node);
        }
    }

    private void SetBtnState()
    {
        if (m_LinkedListNode != null)
        {
            m_BtnPrecious.SetActive(m_LinkedListNode.Previous != null);
            m_BtnNext.SetActive(m_LinkedListNode.Next != null);
        }
    }

    /// <summary>
    /// Keeps the existing model and reloads its clothes and effects instead of recreating it.
    /// </summary>
    private void OnRefreshClothEffect(LinkedListNode<ClothEffectSuitData> node)
    {
        _InitUI(node);
        ushort firstLevel = GetFirstLevel();
        GetEffectRelatedItemID(firstLevel);
        StartCoroutine("RefreshPlayerClothEffect");
    }

    /// <summary>
    /// Destroys the camera, unloads old effects, loads the new suit's clothes and effects, then
    /// restores the camera, style and buttons.
    /// </summary>
    private IEnumerator RefreshPlayerClothEffect()
    {
        Loading = true;
        IEnumerator itor = null;
        if (m_Player != null)
        {
            m_Player.DestroyUIRoleCamera();
        }
        //换装之前先卸载掉之前的装备
        for (ItemCloth_Type clothType = ItemCloth_Type.ItemCloth_Type_Hair; clothType < ItemCloth_Type.ItemCloth_Type_Hair_Clothes; ++clothType)
        {
            // Walks each enum value from Hair up to but not including Hair_Clothes, so it depends
            // on the enum's order.
            itor = m_Player.UnloadClothEffect(clothType);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        itor = LoadCloth();
        while (itor.MoveNext())
        {
            yield return null;
        }
        itor = LoadClothEffect();
        while (itor.MoveNext())
        {
            yield return null;
        }

        m_Player.CreateUIRoleCamera(m_PlayerTL.position, m_PlayerBR.position, m_MainCamera);
        m_PlayerControl.TargetPlayer = m_Player;
        m_Player.CurrentStyle = PlayerStyleType.Handbook;

        SetBtnState();
        Loading = false;
    }

    /// <summary>
    /// Releases the registered position while the transform is still valid, and clears the field
    /// before destroying so nothing reads a destroyed player.
    /// </summary>
    private void DestroyPlayer()
    {
        if (m_Player != null)
        {
            ObjectPositionData.UnRegistModelPosition(m_Player.cachedTransform.position);
            PlayerBase player = m_Player;
            m_Player = null;
            player.DestroyPlayerImmediate();
            player = null;
        }
    }


    /// <summary>
    /// Example: effect related IDs 0, 501 and 502 give a list of 501 and 502; if only 502 has a
    /// mall good, the buy button is shown.
    /// </summary>
    private void GetEffectRelatedItemID(ushort level)
    {
        m_ListRelatedItemID.Clear();
        List<ClothEffectInfo> listClothEffect = GetCurClothEffectInfo(level);
        for (int i = 0; listClothEffect != null && i < listClothEffect.Count; ++i)
        {
            ClothEffectInfo clothEI = listClothEffect[i];
            if (clothEI != null && clothEI.m_RelatedItemId != 0)
            {
                m_ListRelatedItemID.Add(clothEI.m_RelatedItemId);
            }
        }
        ShowEffectStoneInfo();
        bool isMallListHasValue = false;
        for (int i = 0; i < m_ListRelatedItemID.Count; ++i)
        {
            MallGood good = MallGoodsData.GetMallGoods(m_ListRelatedItemID[i]);
            if (good != null)
            {
                isMallListHasValue = true;
                break;
            }
        }
        m_BtnBuy.gameObject.SetActive(isMallListHasValue);
    }
    /// <summary>
    /// Logs when the list is empty but sends "ReSet" to the stone FSM either way.
    /// </summary>
    private void ShowEffectStoneInfo()
    {
        if (m_ListRelatedItemID.Count <= 0)
        {
            Debug.Log("Show Effect Stone Info Error!");
        }
        m_FsmStoneAttr.SendEvent("ReSet");
    }
    /// <summary>
    /// Passes the whole list, including IDs that have no mall good.
    /// </summary>
    private void OnClickBuyBtn()
    {
        CartControl.CallMallCart(CartControl.CartType.Default, m_ListRelatedItemID);
    }

}
