/*
 * Runs the panel that puts a seal effect on a cloth item. The player picks a cloth, then a seal,
 * sees the result on a preview model, and sends the replace request to the server. Show sets the
 * cloth choice and starts PrepareUI, which builds the PartPlayer and runs RefreshItem. Each pick
 * made through the shared pick controller comes back through OnChooseItem, which runs RefreshItem
 * again. RefreshItem checks the seal against the cloth, clears it when it cannot apply, and
 * redraws icons, buttons, guide markers and attribute text. It also loads the preview and slides
 * the panels through a chain of iTween callbacks. Server result and failure messages, registered
 * in Start, reset the choices or show an error tip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Player;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Logic.Cloth;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Cloth;
using PrideLor.Client.Logic;
using PrideLor.Client.Data.Handbook;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using static PrideLor.Client.Data.StaticData;


public class ClothEffect_ReplaceCtrl : NetMonoBehaviour, IClothEffectPickItemListener
{
    /// <summary>
    /// Says which slot the pick list is filling. The click handlers set it before opening the pick
    /// controller, and ChooseItem, Filter and OnChooseItem read it.
    /// </summary>
    enum EPickType : byte
    {
        Cloth = 0,
        Seal = 1,
    }

    [SerializeField]
    private UIClothEffect_Ctrl m_ClothEffectCtrl;
    [SerializeField]
    private ClothEffect_PickCtrl m_PickCtrl;
    [SerializeField]
    private ClothEffect_PreviewCtrl m_PreviewCtrl;
    [SerializeField]
    private ClothEffect_PickBtn m_ItemCloth;
    [SerializeField]
    private ClothEffect_PickBtn m_ItemSeal;    
    [SerializeField]
    private ClothEffect_PickBtn m_ItemPreSeal;
    [SerializeField]
    private UIiTweenParm m_MainUITween;
    [SerializeField]
    private UIiTweenParm m_PreviewTween;

    [SerializeField]
    private UIImageButton m_BtnSeal;
    [SerializeField]
    private UIImageButton m_BtnReplace;
    [SerializeField]
    private UILabel m_LabelReplace;

    [SerializeField]
    private GameObject m_PreSeal;

    [SerializeField]
    private GameObject m_GuideCloth;
    [SerializeField]
    private GameObject m_GuideSeal;
    [SerializeField]
    private GameObject m_GuideReplace;
    [SerializeField]
    private UIImageButton m_BtnHelp;

    [SerializeField]
    private UISprite m_AttrPic;
    [SerializeField]
    private UILabel m_AttrValue;
    [SerializeField]
    private UISprite m_AttrUp;

    [SerializeField]
    private GameObject m_PickItemPrefab;

    [SerializeField]
    private ClothEffectPickItemAttachReplace m_ClothAttach;

    private EPickType m_CurPickType;
    /// <summary>
    /// Item type ids of the current choices, where 0 means nothing is chosen. HasChooseCloth and
    /// HasChooseSeal test exactly that.
    /// </summary>
    private uint m_ChooseClothItemType;
    private uint m_ChooseSealItemType;
    /// <summary>
    /// Created in PrepareUI, loaded or released in RefreshItem, and destroyed in Hide.
    /// </summary>
    private PartPlayer m_PartPlayer;
    private ClothEffectFilter m_CurFilter;
    /// <summary>
    /// True while the preview panel is slid in. The tween callbacks read it to decide which way to
    /// move each panel.
    /// </summary>
    private bool m_IsShowPreview;
    /// <summary>
    /// Body position of the chosen cloth, set by RefreshItem. EnoughSeal, RequestReplace and
    /// SetSealInfo use it to pick the effect for that position.
    /// </summary>
    private ItemCloth_Type m_ShowClothType = ItemCloth_Type.ItemCloth_Type_Begin;

    /// <summary>
    /// Gives the pick list the current choice of whichever slot it is filling, so that entry can be
    /// shown as selected.
    /// </summary>
    public uint ChooseItem 
    {
        get
        {
            if(m_CurPickType == EPickType.Cloth)
            {
                return m_ChooseClothItemType;
            }
            else
            {
                return m_ChooseSealItemType;
            }            
        }
    }

    public EClothEffectPickType PickType
    {
        get
        {
            return EClothEffectPickType.Replace;
        }
    }

    /// <summary>
    /// Cloth picking uses the filter worked out from the cloth position in the last RefreshItem,
    /// while seal picking always uses the seal filter.
    /// </summary>
    public ClothEffectFilter Filter
    {
        get
        {
            if(m_CurPickType == EPickType.Cloth)
            {
                return m_CurFilter;
            }
            else
            {
                return ClothEffectFilter.Seal;
            }           
        }
    }

    public GameObject PickItemPrefab
    {
        get
        {
            return m_PickItemPrefab;
        }
    }

    /// <summary>
    /// Stores the pick in the slot named by m_CurPickType. RefreshItem restarts only when the value
    /// changes, so choosing the same item again does nothing.
    /// </summary>
    public void OnChooseItem(uint itemType)
    {
        bool changed = false;
        if(m_CurPickType == EPickType.Cloth)
        {
            if (m_ChooseClothItemType != itemType)
            {
                m_ChooseClothItemType = itemType;
                changed = true;
            }
        }
        else
        {
            if(m_ChooseSealItemType != itemType)
            {
                m_ChooseSealItemType = itemType;
                changed = true;
            }
        }
        
        if (changed)
        {
            StartCoroutine("RefreshItem");
        }
    }

    public void Init()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Seeds only the cloth choice, since Hide has already reset the seal to 0. The object is
    /// activated first because Unity cannot start a coroutine on an inactive GameObject.
    /// </summary>
    public void Show(uint itemId)
    {
        m_ChooseClothItemType = itemId;
        gameObject.SetActive(true);
        StartCoroutine("PrepareUI");
    }

    /// <summary>
    /// Clears both choices, both pick icons and the preview model. Resetting m_IsShowPreview keeps
    /// the next PrepareUI and tween chain in step with the panels it snaps back to their start
    /// positions. The string-based StopCoroutine calls match the string-based StartCoroutine calls
    /// used elsewhere.
    /// </summary>
    public void Hide()
    {
        gameObject.SetActive(false);
        m_ChooseClothItemType = 0;
        m_ChooseSealItemType = 0;
        m_ItemCloth.DestroyItem();
        m_ItemSeal.DestroyItem();
        if(m_PartPlayer != null)
        {
            m_PartPlayer.DestroyPlayer();
        }

        StopCoroutine("RefreshItem");
        StopCoroutine("PrepareUI");
        m_IsShowPreview = false;
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ReplaceClothEffectResult, OnReplaceResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ReplaceClothEffectFail, OnReplaceFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshItem, OnRefreshItem);
    }

    /// <summary>
    /// Fills the success window from the choices before they are cleared. The effect id is the
    /// chosen seal's effect for the cloth's position, and it stays at its default if the seal or
    /// item lookup fails.
    /// </summary>
    void OnReplaceResult(GameMsgBase msg)
    {
        ClothEffectSucWndParm parm = new ClothEffectSucWndParm();
        parm.m_SucType = ClothEffectSucType.Replace;
        parm.m_ItemType = m_ChooseClothItemType;
        ClothEffectSealInfo effectInfo = StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectSealInfo(m_ChooseSealItemType);
        if(effectInfo != null)
        {
            CItemInfo item = StaticData.ItemDataMgr.GetByID(m_ChooseClothItemType);
            if(item != null)
            {
                parm.m_EffectId = effectInfo.GetEffectId((ItemCloth_Type)item.GetClothPos());
            }
        }
        
        UIMgr.ShowUISync(UIFlag.ui_clotheffectsuc, parm);

        m_ChooseClothItemType = 0;
        m_ChooseSealItemType = 0;
        // Any refresh already running is stopped before a fresh one starts, so two refreshes never
        // write the same fields in turn.
        StopCoroutine("RefreshItem");
        StartCoroutine("RefreshItem");
    }

    /// <summary>
    /// Joins the generic failure text with a tip keyed by the server error code; for example, error
    /// 3 reads the "ItemError_3" tip.
    /// </summary>
    void OnReplaceFail(GameMsgBase msg)
    {
        GameMsg_S2C_ReplaceClothEffectFail resultMsg = msg as GameMsg_S2C_ReplaceClothEffectFail;
        if(resultMsg != null)
        {
            string str = SystemTips.GetTipsContent("ClothEffect_ReplaceFail");
            str += SystemTips.GetTipsContent("ItemError_" + resultMsg.m_nError.ToString());
            TipsBoxMgr.ShowOKTipsBox(str, null);
        }
    }

    /// <summary>
    /// Only redraws the seal attachment view with the current choices. Icons, buttons and the
    /// preview are left as they are.
    /// </summary>
    void OnRefreshItem(GameMsgBase msg)
    {

        SetSealInfo();
    }

    /// <summary>
    /// Shows the loading indicator and snaps both panels to their start positions. It steps
    /// RefreshItem by hand instead of starting it, so loading is hidden only after the refresh,
    /// including the model load, has finished.
    /// </summary>
    private IEnumerator PrepareUI()
    {
        LoadingMgr.ShowLoading(true);
        m_PartPlayer = PartPlayer.CreatePartPlayer();
        
        m_MainUITween.transform.localPosition = m_MainUITween.from;
        m_PreviewTween.transform.localPosition = m_PreviewTween.from;
        m_IsShowPreview = false;
        IEnumerator itor = RefreshItem();
        while (itor.MoveNext())
        {
            yield return null;
        }

        LoadingMgr.ShowLoading(false);
    }

    /// <summary>
    /// Rebuilds the panel from m_ChooseClothItemType and m_ChooseSealItemType and may reset the
    /// seal choice to 0 on the way. It clears the seal when no cloth is chosen, when the seal is no
    /// better than the cloth's present effect, or when the seal has no effect for the cloth's
    /// position. Everything drawn after these checks sees the final choice.
    /// </summary>
    private IEnumerator RefreshItem()
    {
        IEnumerator itor = null;
        bool showPlayer = false;

        CEquipItem chooseClothItemBase = GetEquipItemByItemType(m_ChooseClothItemType) as CEquipItem;
        CItemInfo preSealItem = null;
        uint effectId = 0;
        ItemCloth_Type clothPos = ItemCloth_Type.ItemCloth_Type_Begin;

        // A missing cloth item gives an empty icon.
        m_ItemCloth.InitIcon(chooseClothItemBase != null ? chooseClothItemBase.ItemInfo : null);

        //属性预览属性条表
        uint curStoneID = 0;
        // curStoneID is the item tied to the cloth's present effect, or 0 if the cloth has none.
        // Together with the chosen seal it gives the attribute range shown below.
        CEquipItem equipItem = GetEquipItemByItemType(m_ChooseClothItemType) as CEquipItem;
        if (equipItem != null)
        {
            ClothEffectInfo curLevEffect = EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectInfoByEffectId(equipItem.m_EffectId);
            if (curLevEffect != null)
            {
                curStoneID = curLevEffect.m_RelatedItemId;
            }
        }
        ShowClothAttr(m_ChooseClothItemType, curStoneID, m_ChooseSealItemType);

        if (chooseClothItemBase != null)
        {
            clothPos = (ItemCloth_Type)chooseClothItemBase.GetClothPos();
            ClothEffectSealInfo chooseSealEffectInfo = GetSealInfoBySealItemType(m_ChooseSealItemType);
            // The filter is stored so that a later cloth pick lists items of this position type.
            ClothEffectFilter filter = GetChooseFilter(clothPos);
            m_CurFilter = filter;

            ClothEffectInfo curEffectInfo = GetClothEffectInfoByEffectId(chooseClothItemBase.m_EffectId);
            if(curEffectInfo != null)
            {
                preSealItem = ItemDataMgr.GetByID(curEffectInfo.m_RelatedItemId);

                if(chooseSealEffectInfo != null)
                {
                    // A seal of the same suit at or below the cloth's present level is dropped.
                    // For example, a suit 5 level 3 effect clears a suit 5 level 2 seal but keeps
                    // a level 4 one. Seals of another suit are kept at any level.
                    if(curEffectInfo.m_SuitID == chooseSealEffectInfo.SuitID
                    && curEffectInfo.m_Level >= chooseSealEffectInfo.Level)
                    {
                        m_ChooseSealItemType = 0;
                        chooseSealEffectInfo = null;
                    }
                }                
            }
            
            m_ShowClothType = clothPos;
            if (chooseSealEffectInfo != null && chooseClothItemBase != null)
            {
                effectId = chooseSealEffectInfo.GetEffectId(clothPos);
                if(effectId == 0)
                {
                    // A seal with no effect for this cloth position is cleared, so replace is
                    // disabled for it.
                    m_ChooseSealItemType = 0;
                }
            }
        }
        else
        {
            m_ChooseSealItemType = 0;
        }

        // The current seal box appears only when the cloth already carries an effect with a
        // related item.
        m_PreSeal.SetActive(preSealItem != null);
        m_ItemPreSeal.InitIcon(preSealItem);

        // Looked up after the checks above, so a cleared seal shows an empty icon.
        CItemBase chooseSealItemBase = GetEquipItemByItemType(m_ChooseSealItemType);
        m_ItemSeal.InitIcon(chooseSealItemBase != null ? chooseSealItemBase.ItemInfo : null);
        // Buttons and guide markers are set from the choices only after any clearing above.
        SetBtnState();
        SetBtnNoticeState();

        if (effectId != 0)
        {
            // The model resource is the cloth's atlas name plus ".clh". The load is stepped frame
            // by frame and the preview is shown only once it ends.
            string partRes = chooseClothItemBase.ItemInfo.m_strAtlas + ".clh";
            itor = m_PartPlayer.Load(chooseClothItemBase.ItemInfo.m_ClothColor, partRes, clothPos, effectId, IsBoy());
            while (itor.MoveNext())
            {
                yield return null;
            }

            showPlayer = true;
        }
        else
        {
            // With no usable effect the model is released and the preview panel slides out below.
            m_PartPlayer.Release();
        }

        ShowTweenAni(showPlayer);
    }

    /// <summary>
    /// On the first show, the preview panel slides in, then PreviewTweenEnd moves the main panel,
    /// then TweenEnd shows the model. Later shows only refresh the model. Hiding reverses the
    /// order: main panel back first, then the preview out. The help button is visible only while
    /// there is no preview.
    /// </summary>
    private void ShowTweenAni(bool showPlayer)
    {        
        m_BtnHelp.gameObject.SetActive(!showPlayer);

        if (showPlayer)
        {
            if (!m_IsShowPreview)
            {
                OnTween("PreviewTweenEnd", m_PreviewTween.gameObject, m_PreviewTween.to);
                m_IsShowPreview = true;
            }
            else
            {
                m_PreviewCtrl.Show(m_ShowClothType, m_PartPlayer);
            }
        }
        else
        {
            if (m_IsShowPreview)
            {
                OnTween("TweenEnd", m_MainUITween.gameObject, m_MainUITween.from);
                m_IsShowPreview = false;
            }
        }
    }
    /// <summary>
    /// Lists the player's cloth that can take a replaced effect. If there is none, a yes/no box
    /// offers the mall, passing 0 so ToMall opens the cloth category.
    /// </summary>
    private void OnClickClothItem()
    {   
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
        {
            if (m_PickCtrl != null)
            {
                IClothEffectSeed clothSeed = new ClothEffectReplaceSeed(player.RoleItem);
                if(clothSeed.GetClothList().Count > 0)
                {
                    m_CurPickType = EPickType.Cloth;
                    m_PickCtrl.Show(clothSeed, this);
                }
                else
                {
                    string info = SystemTips.GetTipsContent("ClothEffect_ReplaceNoCloth");
                    string strToMall = SystemTips.GetTipsContent("ClothEffect_ToMall");
                    TipsBoxMgr.ShowYesNoTipsBox(info, strToMall, ToMall, 0, null, null);
                }
            }
        }
        else
        {
            Debug.LogError("ClothEffect_ReplaceCtrl OnClickClothItem, PlayerBase can not be null.");
        }
    }

    /// <summary>
    /// A seal can be picked only after a cloth. The seal list depends on the cloth's position and
    /// present effect, which fall back to the Begin position and 0 if the item is not found. An
    /// empty list offers the mall with index 1, the prop category.
    /// </summary>
    private void OnClickSealItem()
    {
        if (!HasChooseCloth())
        {
            //引导提示
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("ClothEffect_ReplaceChooseClothTips"), null);
            return;
        }

        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
        {
            if (m_PickCtrl != null)
            {
                CEquipItem clothItemBase = player.RoleItem.GetItemByType(m_ChooseClothItemType) as CEquipItem;
                ItemCloth_Type pos = ItemCloth_Type.ItemCloth_Type_Begin;
                uint effectId = 0;

                if (clothItemBase != null)
                {
                    pos = (ItemCloth_Type)clothItemBase.GetClothPos();
                    effectId = clothItemBase.m_EffectId;
                }
                IClothEffectSeed chooseSealSeed = new ClothEfffectReplaceSealSeed(player.RoleItem, pos, effectId);
                if(chooseSealSeed.GetSealList().Count > 0)
                {
                    m_CurPickType = EPickType.Seal;
                    m_PickCtrl.Show(chooseSealSeed, this);
                }
                else
                {
                    string info = SystemTips.GetTipsContent("ClothEffect_ReplaceNoSeal");
                    string strToMall = SystemTips.GetTipsContent("ClothEffect_ToMall");
                    TipsBoxMgr.ShowYesNoTipsBox(info, strToMall, ToMall, 1, null, null);
                }
            }
        }
        else
        {
            Debug.LogError("ClothEffect_ReplaceCtrl OnClickSealItem, PlayerBase can not be null.");
        }
    }

    /// <summary>
    /// Without enough seals, this offers a purchase when the seal is sold in the mall, or else an
    /// OK tip. Otherwise it picks the confirmation text. A cloth without an effect gets the add
    /// text. A present effect above the seal level, for example 5 against 3, gets the low-level
    /// text. Any other level pair gets the large-level text. Confirming calls RequestReplace.
    /// </summary>
    private void OnClickReplace()
    {
        bool enoughSeal = EnoughSeal();
        
        if (!enoughSeal)
        {
            if(CanBuySeal())
            {
                TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("ClothEffect_ReplaceNoEnoughSealToBuy"),
                    SystemTips.GetTipsContent("All_Buy"), ToBuySeal, null);
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("ClothEffect_ReplaceNoEnoughSeal"), null);
            }
        }
        else
        {
            CEquipItem chooseClothItemBase = GetEquipItemByItemType(m_ChooseClothItemType) as CEquipItem;
            if (chooseClothItemBase != null)
            {
                string info = string.Empty;

                if(chooseClothItemBase.m_EffectId == 0)
                {
                    info = "ClothEffect_ReplaceAddSeal";
                }
                else
                {
                    ClothEffectSealInfo chooseEffInfo = GetSealInfoBySealItemType(m_ChooseSealItemType);
                    ClothEffectInfo curEffInfo = GetClothEffectInfoByEffectId(chooseClothItemBase.m_EffectId);

                    if(curEffInfo != null && chooseEffInfo != null)
                    {
                        if(curEffInfo.m_Level > chooseEffInfo.Level)
                        {
                            info = "ClothEffect_ReplaceLowLevel";
                        }
                        else
                        {
                            info = "ClothEffect_ReplaceLargeLevel";
                        }
                    }                    
                }

                TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent(info), RequestReplace, null);
            }
        }        
    }

    private void OnClickClose()
    {
        Hide();
        if(m_ClothEffectCtrl != null)
        {
            m_ClothEffectCtrl.BackToMainUI();
        }       
    }

    /// <summary>
    /// Puts the single chosen seal type into the mall cart under props.
    /// </summary>
    private void ToBuySeal()
    {
        List<uint> list = new List<uint>();
        list.Add(m_ChooseSealItemType);
        CartControl.CallMallCart(CartControl.CartType.Prop, list);
    }

    /// <summary>
    /// Returns true when the seal or its effect for the current cloth position cannot be found.
    /// Otherwise it compares all owned copies with the effect's use count; for example, 2 owned
    /// against a count of 3 is not enough.
    /// </summary>
    private bool EnoughSeal()
    {
        bool enough = true;
        ClothEffectSealInfo sealInfo = GetSealInfoBySealItemType(m_ChooseSealItemType);

        if(sealInfo != null)
        {
            ClothEffectInfo effectInfo = GetClothEffectInfoByEffectId(sealInfo.GetEffectId(m_ShowClothType));
            if(effectInfo != null)
            {
                uint myHaveCount = CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(m_ChooseSealItemType);
                enough = myHaveCount >= effectInfo.m_UseCount;
            }
        }

        return enough;
    }

    private bool CanBuySeal()
    {
        MallGood goods = MallGoodsData.GetMallGoods(m_ChooseSealItemType);
        return (goods != null);
    }

    /// <summary>
    /// o is the int index given to ShowYesNoTipsBox: 1 opens the prop category, and any other value
    /// opens cloth.
    /// </summary>
    private void ToMall(object o)
    {
        int index = (int)o;

        UIMallExData extraData = new UIMallExData();
        
        if(index == 1)
        {
            extraData.m_Category = MallUICategory.Prop;
        }
        else
        {
            extraData.m_Category = MallUICategory.Cloth;
        }

        UIMgr.ShowUISync(UIFlag.ui_mall, extraData);
    }

    private bool HasChooseCloth()
    {
        return !(m_ChooseClothItemType == 0);
    }

    private bool HasChooseSeal()
    {
        bool ret = !(m_ChooseSealItemType == 0);
        return ret;
    }

    /// <summary>
    /// The cloth is sent as its inventory column and slot, and the effect as the seal's effect for
    /// m_ShowClothType. MsgWaitMgr then waits for either the result or the failure message.
    /// </summary>
    private void RequestReplace()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
        {
            GameMsg_C2S_ReplaceClothEffect msg = new GameMsg_C2S_ReplaceClothEffect();
            msg.m_nClothColumn = player.RoleItem.GetItemColumn(m_ChooseClothItemType);
            msg.m_nClothSlot = player.RoleItem.GetItemSlot(m_ChooseClothItemType);
            ClothEffectSealInfo sealInfo = StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectSealInfo(m_ChooseSealItemType);
            if (sealInfo != null)
            {
                msg.m_nEffectId = sealInfo.GetEffectId(m_ShowClothType);
            }

            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_ReplaceClothEffectResult, GameMsgType.MSG_S2C_ReplaceClothEffectFail });
        }
        else
        {
            Debug.LogError("ClothEffect_ReplaceCtrl RequestReplace, PlayerBase can not be null.");
        }        
    }

    /// <summary>
    /// Maps the cloth position to a pick filter. Any position not listed, including Begin, falls
    /// through to Hair.
    /// </summary>
    private ClothEffectFilter GetChooseFilter(ItemCloth_Type clothType)
    {
        if (clothType == ItemCloth_Type.ItemCloth_Type_Body)
        {
            return ClothEffectFilter.Coat;
        }

        if (clothType == ItemCloth_Type.ItemCloth_Type_Leg)
        {
            return ClothEffectFilter.Pant;
        }

        if (clothType == ItemCloth_Type.ItemCloth_Type_Suit)
        {
            return ClothEffectFilter.Suit;
        }

        if (clothType == ItemCloth_Type.ItemCloth_Type_Feet)
        {
            return ClothEffectFilter.Shoes;
        }

        return ClothEffectFilter.Hair;
    }

    /// <summary>
    /// Second step when showing: after the preview panel is in, the main panel moves to its end
    /// position and calls TweenEnd.
    /// </summary>
    private void PreviewTweenEnd()
    {
        if (m_IsShowPreview)
        {
            OnTween("TweenEnd", m_MainUITween.gameObject, m_MainUITween.to);
        }
    }

    /// <summary>
    /// When showing, this is the last step and displays the model. When hiding, the main panel is
    /// back and the preview panel now slides out.
    /// </summary>
    private void TweenEnd()
    {
        if (m_IsShowPreview)
        {
            m_PreviewCtrl.Show(m_ShowClothType, m_PartPlayer);
        }
        else
        {
            OnTween("PreviewTweenEnd", m_PreviewTween.gameObject, m_PreviewTween.from);
        }
    }

    /// <summary>
    /// Runs a 0.2 second linear move in local space. iTween calls finishMethod by name on this
    /// object when it ends, so the string must match a method name here.
    /// </summary>
    private void OnTween(string finishMethod, GameObject tweenGo, Vector3 pos)
    {
        Hashtable ht = new Hashtable();
        ht.Add("position", pos);
        ht.Add("time", 0.2f);
        ht.Add("oncompletetarget", gameObject);
        ht.Add("oncomplete", finishMethod);
        ht.Add("islocal", true);
        ht.Add("easetype", iTween.EaseType.linear);
        iTween.MoveTo(tweenGo, ht);
    }


    /// <summary>
    /// The seal button needs a cloth, and the replace button needs both a cloth and a seal. The
    /// replace label gets an outline only while replace is enabled.
    /// </summary>
    private void SetBtnState()
    {
        bool canAddSeal = HasChooseCloth();
        bool canReplace = HasChooseCloth() && HasChooseSeal();
        if (m_BtnReplace != null)
        {
            m_BtnReplace.isEnabled = canReplace;
        }
        if (m_BtnSeal != null)
        {
            m_BtnSeal.isEnabled = canAddSeal;
        }

        if (m_LabelReplace != null)
        {
            m_LabelReplace.effectStyle = canReplace ? UILabel.Effect.Outline : UILabel.Effect.None;
        }

        SetSealInfo();
    }

    private void SetSealInfo()
    {
        if(m_ClothAttach != null)
        {
            m_ClothAttach.Show(m_ChooseSealItemType, m_ShowClothType);
        }        
    }

    /// <summary>
    /// Exactly one guide marker is shown: cloth when nothing is chosen, seal when only a cloth is
    /// chosen, and replace when both are chosen.
    /// </summary>
    private void SetBtnNoticeState()
    {
        bool showCloth = !HasChooseCloth();
        bool showSeal = HasChooseCloth() && !HasChooseSeal();
        bool showReplace = !showCloth && !showSeal;

        if(m_GuideCloth != null)
        {
            m_GuideCloth.SetActive(showCloth);
        }
        if(m_GuideSeal != null)
        {
            m_GuideSeal.SetActive(showSeal);
        }
        if(m_GuideReplace != null)
        {
            m_GuideReplace.SetActive(showReplace);
        }
    }

    /// <summary>
    /// The guide parameter holds '|' separated item ids in boy and girl pairs, with index counting
    /// from 1. For example, "10|11|20|21" with index 2 gives 20 for a boy and 21 for a girl. An
    /// entry out of range or not a number gives 0.
    /// </summary>
    private uint GetGuideItemType(int index)
    {
        bool isBoy = false;
        if (CommonLogicData.MainPlayer != null && CommonLogicData.MainPlayer.RoleAttr != null)
        {
            isBoy = CommonLogicData.MainPlayer.RoleAttr.IsBoy;
        }

        uint itemType = 0;
        string questStr = NewGuideData.m_GuideQuestParam2;
        string[] itemList = questStr.Split('|');
        int itemIndex = (index - 1) * 2;
        if (!isBoy)
        {
            ++itemIndex;
        }

        if(itemIndex < itemList.Length)
        {
            uint.TryParse(itemList[itemIndex], out itemType);
        }

        return itemType;
    }

    /// <summary>
    /// Does nothing for cloth id 0. Each end of the range is base × (100 + bonus) / 100 ×
    /// StyleTimes / 100. For example, base 20, bonus 0 against 10 and StyleTimes 100 shows "20% ~
    /// 22%". The arrow points up when the seal's bonus is larger, down when smaller, and is hidden
    /// when equal.
    /// </summary>
    private void ShowClothAttr(uint clothID, uint curStoneID, uint nextStoneID)
    {
        if (clothID != 0)
        {
            CHandbookInfo handBookInfo = HandbookInfoMgr.GetHandBookInfo(clothID);
            if (handBookInfo != null)
            {
                ClothAttributeInfo attr = handBookInfo.m_clothAttr;
                if (attr != null)
                {
                    if (m_AttrPic != null)
                    {
                        m_AttrPic.spriteName = HandbookInfoMgr.GetAttrSpriteNameByID(attr.m_nAttrID);
                    }
                    if (m_AttrValue != null)
                    {
                        ushort curStoneEffectLev = EffectInfoMgr.m_ClothEffectStaticDataMgr.GetStoneEffectLevelByStoneID(curStoneID);
                        ushort nextStoneEffectLev = EffectInfoMgr.m_ClothEffectStaticDataMgr.GetStoneEffectLevelByStoneID(nextStoneID);
                        uint curAattrGroup = HandbookInfoMgr.GetAddedValueByAttrGroup((byte)curStoneEffectLev);
                        uint nextAttrGroup = HandbookInfoMgr.GetAddedValueByAttrGroup((byte)nextStoneEffectLev);

                        float valeMin1 = attr.m_nAttrValue * (100f + curAattrGroup) / 100.0f;
                        float valeMax1 = attr.m_nAttrValue * (100f + nextAttrGroup) / 100.0f;

                        valeMin1 = valeMin1 * ClothAttributeData.StyleTimes / 100f;
                        valeMax1 = valeMax1 * ClothAttributeData.StyleTimes / 100f;
                        
                        m_AttrValue.text = valeMin1.ToString() + "% ~ " + valeMax1.ToString() + "%";

                        if (curAattrGroup < nextAttrGroup)
                        {
                            m_AttrUp.spriteName = "paixu_up";
                            m_AttrUp.gameObject.SetActive(true);
                        }
                        else if(curAattrGroup > nextAttrGroup)
                        {
                            m_AttrUp.spriteName = "paixu_down";
                            m_AttrUp.gameObject.SetActive(true);
                        }
                        else
                        {
                            m_AttrUp.gameObject.SetActive(false);
                        }
                    }
                }
            }
            else
            {
                Debug.Log("Show Cloth Attribye Error: Handbook Info is null! Cloth ID: " + clothID);
            }
        }
    }

    /// <summary>
    /// Looks the item type up in the main player's inventory and returns null when there is no
    /// player or inventory.
    /// </summary>
    private CItemBase GetEquipItemByItemType(uint itemType)
    {
        CItemBase ret = null;

        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null && player.RoleItem != null)
        {
            ret = player.RoleItem.GetItemByType(itemType);
        }

        return ret;
    }

    private ClothEffectSealInfo GetSealInfoBySealItemType(uint sealId)
    {
        ClothEffectSealInfo sealInfo = StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectSealInfo(sealId);
        return sealInfo;
    }

    private ClothEffectInfo GetClothEffectInfoByEffectId(uint efectID)
    {
        ClothEffectInfo clothEffectInfo = StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectInfoByEffectId(efectID);
        return clothEffectInfo;
    }

    /// <summary>
    /// Falls back to false when the player or its attributes are missing, which decides which model
    /// the preview loads.
    /// </summary>
    private bool IsBoy()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null && player.RoleAttr != null)
        {
            return player.RoleAttr.IsBoy;
        }

        return false;
    }
}
