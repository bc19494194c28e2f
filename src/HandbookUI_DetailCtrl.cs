/*
 * Shows one handbook entry in detail: its name, attribute icon, way to get it, time held,
 * recommended outfit list, collect, like and dislike counts with their buttons, and a 3D preview
 * model. OnShow frees the previous model, fills the UI, builds a new model and starts PrepareAll,
 * which loads face physics, clothes and the pose animation, or a ring effect for wedding-ring
 * items, then attaches the UI camera. Refresh, used by next and previous, keeps the same model and
 * runs RefreshAll, which takes off only the slots the new entry no longer wears. Like and dislike
 * counts change locally at once, while adding a collect waits for the server reply. mHandbookInfo,
 * mPlayer, mPrepareEnd and m_LinkedListNode are shared by all of these paths.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Data.Handbook;
using PrideLor.Client.Loader;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Handbook;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Data.GeneEffect;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Handbook;
using PrideLor.Client.Logic.ObjectPosition;
using PrideLor.Client.Logic.Tips;
using static PrideLor.Client.Data.StaticData;

public class HandbookUI_DetailCtrl : NetMonoBehaviour
{
    private const string TagSlite = "/";

    #region 外部引用
    [SerializeField]
    private Camera mMainCamera;
    [SerializeField]
    private PlayerScrutinizeControl mPlayerControl;
    [SerializeField]
    private Transform mPlayerTL;
    [SerializeField]
    private Transform mPlayerBR;

    //UI部分外部引用
    [SerializeField]
    private UILabel mLabelName;                         //名字
    [SerializeField]
    private UILabel mLabelGetWay;                       //获取方式
    [SerializeField]
    private UILabel mLabelTime;                         //持有时间
    [SerializeField]
    private HandbookUI_RecommendedList mRecommendedList;//搭配服装列表      
    [SerializeField]
    private UILabel mLabelCollectAmount;                //收藏数目
    [SerializeField]
    private UILabel mLabelLikeAmount;                   //喜欢数目
    [SerializeField]
    private UILabel mLabelDislikeAmount;                //不喜欢数目
    [SerializeField]
    private UISprite m_picAtt;
    [SerializeField]
    private HandbookDetailOptionBtn mBtnCollect;        //收藏按钮
    [SerializeField]
    private HandbookDetailOptionBtn mBtnLike;           //喜欢按钮
    [SerializeField]
    private HandbookDetailOptionBtn mBtnDislike;        //不喜欢按钮

    //发送到MainGraph
    [SerializeField]
    private HandbookUI_Ctrl mHandbookUICtrl;
    [SerializeField]
    private UILabel mLabelHelp;
    [SerializeField]                                    //全身照面板
    private HandbookUI_FullShowPlayer m_FullShow;

    [SerializeField]
    private GameObject m_BtnPrecious;
    [SerializeField]
    private GameObject m_BtnNext;

    [SerializeField]
    private GameObject m_PlayerLoding;
    #endregion

    //当前角色图鉴信息
    private CHandbookInfo mHandbookInfo;
    //当前主控角色
    private PlayerBase mPlayer;
    //当前角色的性别
    private bool mIsBoy;
    //婚戒
    private GameObject mRingObj;
    //图鉴准备完毕
    private bool mPrepareEnd;

    /// <summary>
    /// Name of the ring effect loaded by LoadWeddingRing; it is reset after each release so the
    /// effect is released only once.
    /// </summary>
    private string mRingEffectName = string.Empty;

    //喜爱，不喜爱，收藏
    private enum OptionType : byte
    {
        /// <summary>
        /// The value is cast to byte and sent as mType in RequestSetOption, so Like goes as 1,
        /// Dislike as 2 and Collect as 3.
        /// </summary>
        Begin = 0,
        Like,
        Dislike,
        Collect,
        End,
    }

    //Load All显示控制
    private bool LoadingPlayer
    {
        set
        {
            m_PlayerLoding.SetActive(value);
        }
    }

    /// <summary>
    /// The previous model is released before _Init builds a new one, so its registered position,
    /// ring effect and pose animation are freed first. The node is stored so that SetBtnState,
    /// which runs at the end of PrepareAll, and the next and previous buttons can reach the
    /// neighbouring entries.
    /// </summary>
    public void OnShow(LinkedListNode<CHandbookInfo> node)
    {
        gameObject.SetActive(true);
        LoadingPlayer = false;

        if (node != null)
        {
            _Release();
            _Init(node.Value);
            // The reply arrives in OnGetClohtPersonInfo and switches on the buttons this player
            // has already set.
            RequstClothPersonalInfo();
            m_LinkedListNode = node;
        }
        else
        {
            Debug.LogError("HandbookUI_DetailCtrl show data is null!");
        }
    }

    public void OnHide()
    {
        gameObject.SetActive(false);
        _Release();
    }

    //释放所有资源
    private void _Release()
    {
        // The load coroutines are stopped first, so none keeps stepping a model that is destroyed
        // below. Both were started by name, so they can be stopped by name.
        StopCoroutine("PrepareAll");
        StopCoroutine("RefreshAll");

        if (mRingObj != null)
        {
            Destroy(mRingObj);
        }
        mRingObj = null;

        if (mPlayer != null)
        {
            // Frees the slot taken by RegistModelPosition in CreateNewPlayer, looked up by the
            // model's current position.
            ObjectPositionData.UnRegistModelPosition(mPlayer.cachedTransform.position);
            PlayerBase temp = mPlayer;
            mPlayer = null;
            temp.DestroyPlayerImmediate();
            temp = null;
        }

        if (mRingEffectName != string.Empty)
        {
            EffectLoader.ReleaseEffect(mRingEffectName);
        }
        mRingEffectName = string.Empty;

        if (AnimationLoader.HandbookAniExist)
        {
            AnimationLoader.ClearHandbookPoseAnimation();
        }
    }

    #region 初始化
    /// <summary>
    /// The order matters. _InitUI sets mHandbookInfo, which InitRoleSex reads, and the sex must be
    /// known before CreateNewPlayer builds the model.
    /// </summary>
    private void _Init(CHandbookInfo handbookInfo)
    {
        _InitUI(handbookInfo);
        InitRoleSex();
        mPlayer = CreateNewPlayer();
        StopCoroutine("PrepareAll");
        StartCoroutine("PrepareAll");
    }

    /// <summary>
    /// On null input it returns without changing anything. Otherwise prev and next stay hidden
    /// until loading ends, and the option buttons start off until the personal-info reply sets
    /// them. Clearing m_InCollecting means a collect reply for an earlier entry is ignored.
    /// </summary>
    private void _InitUI(CHandbookInfo handbookInfo)
    {
        if (handbookInfo == null)
        {
            Debug.Log("Init Detail Control Error: handbookInfo is null");
            return;
        }

        m_BtnPrecious.SetActive(false);
        m_BtnNext.SetActive(false);

        mHandbookInfo = handbookInfo;
        InitLabel();

        // If the item is unknown, the name label and attribute icon keep the values from the
        // previous entry.
        CItemInfo itemInfo = ItemDataMgr.GetByID(handbookInfo.mItemType);

        if (itemInfo != null)
        {
            mLabelName.text = itemInfo.m_strName;

            //获取该类型的图鉴信息，包括属性信息
            var attInfo = HandbookInfoMgr.GetHandBookInfo(itemInfo.m_nType);
            if (attInfo != null)
            {
                m_picAtt.spriteName = HandbookInfoMgr.GetAttrSpriteNameByID(attInfo.m_clothAttr.m_nAttrID);
            }
        }
        mLabelGetWay.text = handbookInfo.mStrGetWay;
        mLabelTime.text = GetTime(handbookInfo);

        mBtnCollect.SetOptionState(false);
        mBtnLike.SetOptionState(false);
        mBtnDislike.SetOptionState(false);

        m_InCollecting = false;
    }

    //加载服装，动作，捏脸信息，以及一部分ui信息
    private IEnumerator PrepareAll()
    {
        // Each nested loader is driven by hand with MoveNext and yields one frame per step, so the
        // loads run one after another inside this single coroutine.
        mPrepareEnd = false;
        LoadingPlayer = true;

        if (mHandbookInfo != null)
        {
            //构造搭配服装列表
            InitRecommendCloth(mHandbookInfo.mListRecommendedGroups);

            IEnumerator itor = null;
            CItemInfo itemInfo = ItemDataMgr.GetByID(mHandbookInfo.mItemType);

            if (itemInfo != null)
            {
                // A wedding-ring entry loads only the ring effect on the model, with no face
                // physics, clothes or pose.
                if (itemInfo.IsWeddingRing())
                {
                    itor = LoadWeddingRing(mHandbookInfo.mItemType);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
                else
                {
                    #region 捏脸信息
                    itor = mPlayer.CreatePhysics(false);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    #endregion

                    #region 加载服装
                    itor = LoadCloth();
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    #endregion

                    //加载图鉴动作
                    itor = AnimationLoader.LoadHandbookPoseAnimation(mIsBoy);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }

            // The camera and style are set even when the item is unknown, so a bare model is still
            // shown.
            mPlayer.CreateUIRoleCamera(mPlayerTL.position, mPlayerBR.position, mMainCamera);
            mPlayerControl.TargetPlayer = mPlayer;

            mPlayer.CurrentStyle = PlayerStyleType.Handbook;
        }

        // mPrepareEnd gates OnClickFull, so the full view only opens after loading has finished.
        mPrepareEnd = true;
        LoadingPlayer = false;
        SetBtnState();
    }

    /// <summary>
    /// The model is reused and is not rebuilt with a new sex. The old entry is passed on so
    /// RefreshAll can work out which slots to empty.
    /// </summary>
    public void Refresh(LinkedListNode<CHandbookInfo> node)
    {
        if (node != null)
        {
            CHandbookInfo old = mHandbookInfo;
            _InitUI(node.Value);
            RequstClothPersonalInfo();
            m_LinkedListNode = node;
            // Started by name with an argument so that _Release can stop it by name.
            StartCoroutine("RefreshAll", old);
        }
        else
        {
            Debug.LogError("HandbookUI_DetailCtrl show data is null!");
        }
    }
    //更新角色数据，要添加新服装，卸掉现有的与新穿的冲突的服装，换捏脸。 根据先前的数据和现有数据和差异，做差量更新。
    private IEnumerator RefreshAll(object o)
    {
        // Without a model, for example after OnHide, there is nothing to update.
        if (mPlayer == null)
        {
            yield break;
        }
        mPrepareEnd = false;
        LoadingPlayer = true;

        CHandbookInfo preHandbookInfo = (CHandbookInfo)o;

        // Any ring from the previous entry is removed before the new entry loads.
        if (mRingObj != null)
        {
            Destroy(mRingObj);
        }
        mRingObj = null;

        if (mRingEffectName != string.Empty)
        {
            EffectLoader.ReleaseEffect(mRingEffectName);
        }
        mRingEffectName = string.Empty;

        if (mHandbookInfo != null)
        {
            //构造搭配服装列表
            InitRecommendCloth(mHandbookInfo.mListRecommendedGroups);

            IEnumerator itor = null;
            CItemInfo itemInfo = ItemDataMgr.GetByID(mHandbookInfo.mItemType);

            if (itemInfo != null)
            {
                // A ring entry does not take off the previous clothes; a ring from an earlier
                // entry has already been removed above.
                if (itemInfo.IsWeddingRing())
                {
                    itor = LoadWeddingRing(mHandbookInfo.mItemType);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
                else
                {
                    #region 加载服装
                    //获取差异服装
                    List<ItemCloth_Type> diffList = GetDiffCloth(preHandbookInfo, mHandbookInfo);

                    // Example: the previous entry wore a hat and a coat, and the new one wears a
                    // coat and shoes. Only the hat slot is emptied here, and LoadCloth then loads
                    // the coat and the shoes.
                    foreach (var eachtype in diffList)
                    {
                        mPlayer.TakeOffClothOnly(eachtype);
                    }

                    itor = LoadCloth();
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }

                    #endregion

                    //加载图鉴动作
                    itor = AnimationLoader.LoadHandbookPoseAnimation(mIsBoy);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }

            mPlayer.CreateUIRoleCamera(mPlayerTL.position, mPlayerBR.position, mMainCamera);
            mPlayerControl.TargetPlayer = mPlayer;

            mPlayer.CurrentStyle = PlayerStyleType.Handbook;
        }

        mPrepareEnd = true;
        LoadingPlayer = false;
        SetBtnState();
    }

    /// <summary>
    /// 返回需要卸下的服装类型
    /// </summary>
    private List<ItemCloth_Type> GetDiffCloth(CHandbookInfo preHandbookInfo, CHandbookInfo curHandbookInfo)
    {
        // Collects the slot types worn by the previous entry that the current one does not wear. A
        // null previous entry gives an empty list, and repeated types in the previous list are
        // added repeatedly.
        List<ItemCloth_Type> diffList = new List<ItemCloth_Type>();
        List<ItemCloth_Type> preTypeList = GetClothTypeList(GetListCloth(preHandbookInfo));
        List<ItemCloth_Type> curTypeList = GetClothTypeList(GetListCloth(curHandbookInfo));
        for (int i = 0; i < preTypeList.Count; i++)
        {
            if (!curTypeList.Contains(preTypeList[i]))
            {
                diffList.Add(preTypeList[i]);
            }
        }
        return diffList;
    }

    /// <summary>
    /// Maps each item ID to its slot through GetClothPos. Unknown IDs are skipped, so the result
    /// can be shorter than the input.
    /// </summary>
    private List<ItemCloth_Type> GetClothTypeList(List<uint> listCloth)
    {
        List<ItemCloth_Type> ret = new List<ItemCloth_Type>();
        CItemInfo itemInfo = null;
        for (int i = 0; i < listCloth.Count; i++)
        {
            itemInfo = ItemDataMgr.GetByID(listCloth[i]);
            if (itemInfo != null)
            {
                ret.Add((ItemCloth_Type)itemInfo.GetClothPos());
            }
        }
        return ret;
    }

    //加载服装（更新服装）
    private IEnumerator LoadCloth()
    {
        // Loads the main item first and then each recommended item, each one only after the
        // previous part has finished. Unknown IDs are skipped.
        foreach (uint clothItemType in GetListCloth(mHandbookInfo))
        {
            CItemInfo info = ItemDataMgr.GetByID(clothItemType);

            if (info != null)
            {
                // The model was created with its sex, so the part loads as the item gives it.
                IEnumerator itor = mPlayer.LoadBodyPartAsync(info.m_nType, (ItemCloth_Type)info.GetClothPos(), info.m_strAtlas + ".clh", info.ExcludeItems);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
    }

    /// <summary>
    /// Nothing is loaded when the item has no ring-effect info. The effect name is stored before
    /// loading, so _Release and RefreshAll release it even if no asset comes back.
    /// </summary>
    private IEnumerator LoadWeddingRing(uint itemType)
    {
        CWeddingRingEffectInfo effectInfo = EffectInfoMgr.GetWeddingRingEffectInfoByItemId(itemType);

        if (effectInfo != null)
        {
            mRingEffectName = effectInfo.m_RingEffectName;

            //加载特效
            IEnumerator itor = EffectLoader.LoadEffectSync(mRingEffectName);
            while (itor.MoveNext())
            {
                yield return null;
            }

            GameObject effectAsset = EffectLoader.GetEffectSource(mRingEffectName);

            if (effectAsset != null)
            {
                mRingObj = (GameObject)Instantiate(effectAsset);

                //挂到人物模型身上
                mRingObj.transform.parent = mPlayer.cachedTransform;
                // The ring hangs from the model's transform at this fixed local height.
                mRingObj.transform.localPosition = new Vector3(0f, 0.87f, 0f);

                //缩小
                float modelWidth = CommonFunc.GetMeshFilterWidth(mRingObj.GetComponent<MeshFilter>());
                // The ring is scaled to a width of 0.4. For example, a mesh 2 units wide gets a
                // scale of 0.2.
                float scale = 0.4f / modelWidth;
                mRingObj.transform.localScale = Vector3.one * scale;

                CommonFunc.SetLayer(mRingObj, GameLayer.Player_UI, true);
            }
        }
    }
    #endregion

    //构造搭配服装列表
    private void InitRecommendCloth(List<uint> itemList)
    {
        mRecommendedList.Init(itemList);
    }

    /// <summary>
    /// The model starts with the main player's sex and switches only when the item requires the
    /// other sex. For example, a male player viewing a female-only item gets a female model, while
    /// any other requirement keeps the player's sex.
    /// </summary>
    private void InitRoleSex()
    {
        mIsBoy = CommonLogicData.MainPlayer.RoleAttr.IsBoy;
        if (mHandbookInfo != null)
        {
            CItemInfo itemInfo = ItemDataMgr.GetByID(mHandbookInfo.mItemType);

            if (itemInfo != null)
            {
                if (mIsBoy)
                {
                    if (itemInfo.m_SexNeed == Sex_Type.Female)
                    {
                        mIsBoy = false;
                    }
                }
                else
                {
                    if (itemInfo.m_SexNeed == Sex_Type.Male)
                    {
                        mIsBoy = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The model has an empty name and the sex from mIsBoy. Its position comes from
    /// RegistModelPosition, and _Release frees that position again.
    /// </summary>
    private PlayerBase CreateNewPlayer()
    {
        BriefAttr vAttri = new BriefAttr();
        vAttri.m_strRoleName = string.Empty;
        vAttri.m_bIsBoy = mIsBoy;

        PlayerBase player = PlayerManager.CreateLogic(vAttri, true, null);
        player.cachedTransform.position = ObjectPositionData.RegistModelPosition();
        return player;
    }

    //列举出所有穿的服装
    private List<uint> GetListCloth(CHandbookInfo handbookInfo)
    {
        // The main item comes first, followed by the recommended items. A null entry gives an
        // empty list.
        List<uint> ret = new List<uint>();
        if (handbookInfo != null)
        {
            ret.Add(handbookInfo.mItemType);
            ret.AddRange(handbookInfo.mListRecommendedGroups);
        }
        return ret;
    }

    /// <summary>
    /// True while a request to add a collect is waiting for its reply, so repeated clicks are
    /// ignored. OnGetCollectRes and _InitUI clear it.
    /// </summary>
    private bool m_InCollecting;
    /// <summary>
    /// Removing a collect is applied at once: the count drops by 1, the button goes off, the
    /// request is sent and the flag clears immediately. Because the flag is already clear,
    /// OnGetCollectRes ignores the server's reply to a removal. Adding a collect waits for that
    /// reply instead.
    /// </summary>
    private void OnClickCollect()
    {
        if (m_InCollecting)
            return; 

        m_InCollecting = true;

        //收藏数目减1
        if (mBtnCollect.State)
        {
            //减收藏数目
            HandbookData.ChangeHandbookCollectAmount(mHandbookInfo.mItemType, -1);

            mBtnCollect.SetOptionState(false);
            RequestSetOption(false, OptionType.Collect);

            InitLabel();
            m_InCollecting = false;

        }
        else
        {
            //先请求，阻止操作
            RequestSetOption(!mBtnCollect.State, OptionType.Collect);
        }
    }

    /// <summary>
    /// The count changes before the button toggles because the change depends on the old state: -1
    /// if the button was on and +1 if it was off. The request carries the new state, and the label
    /// is redrawn from HandbookData.
    /// </summary>
    private void OnClickLike()
    {
        //喜好数目加或减
        HandbookData.ChangeHandbookLikeAmount(mHandbookInfo.mItemType, mBtnLike.State ? -1 : 1);
        RequestSetOption(!mBtnLike.State, OptionType.Like);
        mBtnLike.SetOptionState(!mBtnLike.State);
        InitLabel();
    }

    /// <summary>
    /// Works the same way as OnClickLike; neither handler changes the other's button or count.
    /// </summary>
    private void OnClickDislike()
    {
        //不喜欢数目加或减
        HandbookData.ChangeHandbookDislikeAmount(mHandbookInfo.mItemType, mBtnDislike.State ? -1 : 1);
        RequestSetOption(!mBtnDislike.State, OptionType.Dislike);
        mBtnDislike.SetOptionState(!mBtnDislike.State);
        InitLabel();
    }
    #region 分享
    //做分享，拍照，截图


    void OnClickShare()
    {
        PhotoCaptureControl.AutoPhoto();
    }
    #endregion

    #region 帮助
    void OnClickHelp()
    {
        // The help label's text is used as the tips key for the help content.
        var content = SystemTips.GetTipsContent(mLabelHelp.text);
        mHandbookUICtrl.ShowHelp(content);
    }
    #endregion

    void OnClickClose()
    {
        OnHide();
    }

    /// <summary>
    /// The detail camera is removed before the full view creates its own, and OnFullShowBack
    /// rebuilds it when the full view closes.
    /// </summary>
    void OnClickFull()
    {
        if (mPrepareEnd && mPlayer != null)
        {
            mPlayer.DestroyUIRoleCamera();
            m_FullShow.ShowPlayer(mPlayer, new HandbookUI_FullShowPlayer.OnBack(OnFullShowBack));
        }
    }

    void OnFullShowBack()
    {
        if (mPlayer != null)
        {
            mPlayer.CreateUIRoleCamera(mPlayerTL.position, mPlayerBR.position, mMainCamera);
            mPlayerControl.TargetPlayer = mPlayer;
            mPlayer.CurrentStyle = PlayerStyleType.Handbook;
        }
    }

    #region 向服务器请求数据
    //点赞，点踩，收藏操作的请求
    void RequestSetOption(bool state, OptionType type)
    {
        // The message carries the item ID as the handbook ID, the option type as a byte and the
        // wanted state.
        if (mHandbookInfo != null)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_RequestSetCostumeState()
            {
                mHandbookId = mHandbookInfo.mItemType,
				mType = (byte)type,
				mState = state
            });
        }
    }
    #endregion

    #region 客户端逻辑数据
    //获取点赞，点踩，收藏数目的请求

    void Start()
    {
        // Both reply handlers are registered once, when the component starts.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestCostumePersonalInfo, OnGetClohtPersonInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestSetCostumeState, OnGetCollectRes);
    }

    #region LabelControl

    /// <summary>
    /// The counts are read from HandbookData, so the local changes made by the click handlers show
    /// up here.
    /// </summary>
    void InitLabel()
    {
        if (mHandbookInfo != null)
        {
            mLabelCollectAmount.text = AmoutToString(HandbookData.GetCollectmount(mHandbookInfo.mItemType));
            mLabelLikeAmount.text = AmoutToString(HandbookData.GetLikeAmount(mHandbookInfo.mItemType));
            mLabelDislikeAmount.text = AmoutToString(HandbookData.GetDislikeAmount(mHandbookInfo.mItemType));
        }
    }
    #endregion

    void RequstClothPersonalInfo()
    {
        if (mHandbookInfo != null)
        {
            NetworkMgr.SendMsg(
                new GameMsg_C2S_RequestCostumePersonalInfo()
                {
                    mHandbookId = mHandbookInfo.mItemType
                }
            );
        }
    }

    void OnGetClohtPersonInfo(GameMsgBase msg)
    {
        GameMsg_S2C_RequestCostumePersonalInfo res = msg as GameMsg_S2C_RequestCostumePersonalInfo;
        if (res != null)
        {
            mBtnCollect.SetOptionState(res.mCollect);
            mBtnLike.SetOptionState(res.mLike);
            mBtnDislike.SetOptionState(res.mDislike);
        }
    }

    /// <summary>
    /// 收藏之后收到消息的回调
    /// </summary>
    void OnGetCollectRes(GameMsgBase msg)
    {
        // A reply is acted on only while an add is pending. Error code 1 is treated as success and
        // adds one to the collect count. Any other code shows a tip whose key is the error code
        // appended to the prefix, for example 3 gives "HandbookUI_CollectError3".
        if (m_InCollecting)
        {
            GameMsg_S2C_RequestSetCostumeState res = msg as GameMsg_S2C_RequestSetCostumeState;
            if (res != null)
            {
                if (res.mErrorCode == 1)
                {
                    //加收藏数目
                    HandbookData.ChangeHandbookCollectAmount(mHandbookInfo.mItemType, 1);

                    mBtnCollect.SetOptionState(true);
                }
                else
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("HandbookUI_CollectError" + res.mErrorCode));
                }

                InitLabel();
            }
        }

        // The flag is cleared on every reply, whatever its result.
        m_InCollecting = false;
    }
    #endregion

    #region 工具方法
    /// <summary>
    /// Counts are clamped for display: -5 gives "0", 42 gives "42" and 100000000 gives "99999999+".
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
        else
        {
            return amount.ToString();
        }
    }
    #endregion

    #region 前后选择
    private LinkedListNode<CHandbookInfo> m_LinkedListNode;

    /// <summary>
    /// At the end of the list Next is null, and Refresh only logs an error. SetBtnState hides the
    /// button in that case.
    /// </summary>
    void OnClickNext()
    {
        if (m_LinkedListNode != null)
        {
            Refresh(m_LinkedListNode.Next);
        }
    }

    void OnClickPrevious()
    {
        if (m_LinkedListNode != null)
        {
            Refresh(m_LinkedListNode.Previous);
        }
    }

    /// <summary>
    /// Each button is shown only when a neighbouring node exists on its side.
    /// </summary>
    void SetBtnState()
    {
        if(m_LinkedListNode != null)
        {
            m_BtnPrecious.SetActive(m_LinkedListNode.Previous != null);
            m_BtnNext.SetActive(m_LinkedListNode.Next != null);
        }
    }

    /// <summary>
    /// An item the player doesn't own shows the not-owned text, and a stackable item shows its
    /// count with a unit. Equipment with m_nMatune of -1, 0 or any other non-positive value shows
    /// forever. Otherwise whole days are shown, or hours when there is no full day and more than
    /// one hour, and anything less shows the soon-expired text. For example, 0 days and 1 hour is
    /// not greater than one hour, so it shows soon-expired. Any other item type gives an empty
    /// string.
    /// </summary>
    string GetTime(CHandbookInfo info)
    {
        string temp = string.Empty;

        CItemBase itemBase = CommonLogicData.MainPlayer.RoleItem.GetItemByType(info.mItemType);

        if (null == itemBase)
        {
            temp = SystemTips.GetTipsContent("HandbookUI_NoOwned");
        }
        else if (itemBase.IsExpandable())
        {
            temp = itemBase.Count.ToString() + SystemTips.GetTipsContent("ItemBag_Unit");
        }
        else if (itemBase.IsEquip())
        {
            if (itemBase.m_nMatune == -1)
            {
                temp = SystemTips.GetTipsContent("ItemBag_Forever");
            }
            else if (itemBase.m_nMatune > 0)
            {
                GameTime t = new GameTime(itemBase.m_nMatune);
                if (t.Day > 0)
                {
                    temp = t.Day.ToString() + SystemTips.GetTipsContent("ItemBag_Day");
                }
                else if (t.Hour > 1)
                {
                    temp = t.Hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
                }
                else
                {
                    temp = SystemTips.GetTipsContent("HandbookUI_SoonExpired");
                }
            }
            else
            {
                temp = SystemTips.GetTipsContent("ItemBag_Forever");
            }
        }

        return temp;
    }
    #endregion
}
