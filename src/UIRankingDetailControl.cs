/*
 * Drives a ranking detail panel: InitRankingDetail resets state, attaches the prefabs for the
 * chosen type and fills column titles, and RequestRankingDetailDatas asks the server for a page.
 * The reply, handled in OnGetRankingDatasSuc, is stored in RankingData and pushed to the grid.
 * Selecting a row through ShowPlayers restarts the ShowNewPlayer coroutine, which tears down the
 * previous models, re-registers a model position and builds one or two player models from the
 * stored entry for that rank. Two-person entries get matched couple animations, which Update
 * replays at random after a countdown that PlayAinmationEvent re-arms. ClearDatas destroys models,
 * column titles and the position slot, and both opening and closing call it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Logic;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Ranking;
using PrideLor.Client.Logic.Rank;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Loading;
using ObjectPosition = PrideLor.Client.Logic.ObjectPosition;

public class UIRankingDetailControl : NetMonoBehaviour
{
    /// <summary>
    /// Created models are named with this prefix plus the sex name, so CreatePlayerModel can find a
    /// leftover model with GameObject.Find and destroy it before building a new one.
    /// </summary>
    private const string s_RoleNamePrefix = "__RankingModel__";
    /// <summary>
    /// Maps a ranking type id to its column-title and item prefabs. Awake fills it, and
    /// AttachPrefabs looks it up.
    /// </summary>
    private Dictionary<byte, DetailPrefabGroup> s_DetailPrefabsDic = null;

    /// <summary>
    /// Parallel lists: entry i of m_TypeIds, m_ColTitlePrefabs and m_ItemPrefabs form one group, so
    /// all three must have the same length.
    /// </summary>
    [SerializeField]
    private List<byte> m_TypeIds = new List<byte>();
    [SerializeField]
    private List<GameObject> m_ColTitlePrefabs = new List<GameObject>();
    [SerializeField]
    private List<GameObject> m_ItemPrefabs = new List<GameObject>();
    /// <summary>
    /// Seconds that Update counts down before it plays another random couple animation.
    /// PlayAinmationEvent overwrites it with 2.
    /// </summary>
    [SerializeField]
    private float m_CoupleAniInterval = 2.0f;

    [SerializeField]
    private UIRankingControl m_RankingCtrl;
    [SerializeField]
    private UISprite m_TitleSprite;
    [SerializeField]
    private UILabel m_MyRankingLabel;
    [SerializeField]
    private RankingDetailGrid m_DetailGrid;
    [SerializeField]
    private Transform m_DetailPanel;

    [SerializeField]
    private UICheckboxExtern m_DefaultCheckBox;
    [SerializeField]
    private UIImageButton m_ActiveBtn;

    [SerializeField]
    private Transform m_ShowRectTL;
    [SerializeField]
    private Transform m_ShowRectBR;
    [SerializeField]
    private Camera m_ShowCamera;
    [SerializeField]
    private PlayerScrutinizeControl m_ScrutinizeControl;

    [SerializeField]
    private GameObject m_ModelLoading;
    [SerializeField]
    private GameObject m_RankLoading;
    [SerializeField]
    private GameObject m_InfoCardBtn;
    [SerializeField]
    private GameObject m_RulesBtn;
    [SerializeField]
    private UIRankingRulesControl m_RankingRules;
    [SerializeField]
    private PlayMakerFSM m_OpenDetail;

    /// <summary>
    /// Set from RankingParam. It selects the prefab group, shows the rules button for 5, 6 and 7,
    /// hides the info card button for 3 and 4, and is sent with every data and reward request.
    /// </summary>
    private byte m_nTypeId = 1;
    private ERankingDetailType m_CurrentDetailType = ERankingDetailType.CurrentWeek;
    /// <summary>
    /// Set by a tab switch so the next ShowPlayers rebuilds the models even when the same rank is
    /// selected again.
    /// </summary>
    private bool m_IsChangeCurType = false;
    private Transform m_DetailColNames;

    /// <summary>
    /// Slot reserved with ObjectPositionData. It is always unregistered before a new one is
    /// registered, so slots are not leaked.
    /// </summary>
    private Vector3 m_PlayerPosition = ObjectPosition.ObjectPositionData.DefaultPositon;

    private PlayerBase m_BoyPlayer;
    private PlayerBase m_GirlPlayer;

    private List<string> m_BoyAniList;
    private List<string> m_GirlAniList;

    /// <summary>
    /// Enables the Update countdown. It is cleared whenever models are torn down so no animation
    /// plays on a half-built pair.
    /// </summary>
    private bool m_bStartWatch = false;
    /// <summary>
    /// Passed to the grid on the next data reply only, then cleared.
    /// </summary>
    private bool m_NeedShowDefaultModel = false;
    private RankingDetailItem m_CurrentSelectedRankItem;
    /// <summary>
    /// Rank of the selected row, compared against ushort ranks. ClearDatas resets it to 0.
    /// </summary>
    private float m_CurrentSelectedRank = 0;

    protected override void OnEnable()
    {
        base.OnEnable();

        // Paired with the removal in OnDisable, so info card messages reach this panel only while
        // it is active.
        Messenger<bool>.AddListener("ShowInfoCardInRanking", OnShowInfoCard);
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        Messenger<bool>.RemoveListener("ShowInfoCardInRanking", OnShowInfoCard);
    }

    public void InitRankingDetail(RankingParam param)
    {        
        m_OpenDetail.SendEvent("ChangeUI");
        m_RankingCtrl.ShowDetail(true);
        gameObject.SetActive(true);

        m_RulesBtn.SetActive(false);

        // Must run before AttachPrefabs: it destroys the previous column titles and models, so the
        // new type's titles are the ones InitColNames fills.
        ClearDatas();

        if (m_DefaultCheckBox != null)
        {
            m_DefaultCheckBox.CheckedGradually = true;
        }

        // Makes the first data reply ask the grid to show a default model.
        m_NeedShowDefaultModel = true;
        m_CurrentDetailType = ERankingDetailType.CurrentWeek;
        if (m_ActiveBtn != null)
        {
            m_ActiveBtn.isEnabled = param.m_activeOpen;
        }

        // The type id has to be set before AttachPrefabs, which looks up the prefab group by it.
        m_nTypeId = param.m_nTypeId;

        if (m_nTypeId == 5 || m_nTypeId == 7 || m_nTypeId == 6)
        {
            m_RulesBtn.SetActive(true);
        }

        // Creates m_DetailColNames, which InitColNames writes into next.
        AttachPrefabs();

        if (m_TitleSprite != null)
        {
            m_TitleSprite.spriteName = param.m_strTitle;
            m_TitleSprite.MakePixelPerfect();
        }

        InitColNames(param.m_ColTitleNames);

        if (m_DetailGrid != null)
        {
            m_DetailGrid.InitGrid();
        }

        m_InfoCardBtn.SetActive(m_nTypeId != 3 && m_nTypeId != 4);
    }

    /// <summary>
    /// Shows the rank loading indicator and sends one page request. Page size comes from the grid,
    /// and the current tab is sent as a byte. OnGetRankingDatasSuc hides the indicator again. With
    /// no grid, nothing is sent and the indicator stays as it was.
    /// </summary>
    public void RequestRankingDetailDatas(ushort requestPage)
    {
        if (m_DetailGrid != null)
        {
            m_RankLoading.SetActive(true);
            NetworkMgr.SendMsg(new GameMsg_C2S_GetRankingDatas()
            {
                CurrentPage = requestPage,
                PageSize = m_DetailGrid.PageSize,
                RankingDetailType = (byte)m_CurrentDetailType,
                TypeId = m_nTypeId
            });

            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetRankingDatasSuc);
        }
        else
        {
            Debug.LogWarning("m_DetailGrid is null, you may lost the reference.");
        }
    }

    /// <summary>
    /// Rebuilds models only when the clicked rank differs from the selected one or the tab just
    /// changed. Clicking rank 3 twice does nothing the second time. It moves the selection
    /// highlight, then restarts the build coroutine by name.
    /// </summary>
    public void ShowPlayers(RankingDetailItem item)
    {
        if (item != null && item.CurDataInfo != null)
        {
            if (m_CurrentSelectedRank != item.CurDataInfo.Rank || m_IsChangeCurType)
            {
                m_IsChangeCurType = false;
                if (m_CurrentSelectedRankItem != null)
                {
                    m_CurrentSelectedRankItem.IsSelected = false;
                }
                item.IsSelected = true;
                m_CurrentSelectedRank = item.CurDataInfo.Rank;
                m_CurrentSelectedRankItem = item;

                // The string form matches the string-started coroutine, so an in-flight build for
                // another rank stops before the new one starts and two builds never interleave.
                StopCoroutine("ShowNewPlayer");
                StartCoroutine("ShowNewPlayer", m_CurrentSelectedRankItem.CurDataInfo.Rank);
            }
        }
        else
        {
            Debug.LogError("ShowPlayers error,RankingDetailItem is null ");
        }
    }

    public bool IsSelectRank(ushort rank)
    {
        return m_CurrentSelectedRank == rank;
    }

    /// <summary>
    /// Looks up the entry for the rank, then destroys the boy model and the girl model with its UI
    /// camera. It releases and re-registers the model position, builds the new models, and finally
    /// hides the model loading indicator.
    /// </summary>
    IEnumerator ShowNewPlayer(ushort level)
    {
        CRankingDataInfo dataInfo = RankingData.GetRankingDataInfo(level);

        if (m_ModelLoading != null)
        {
            m_ModelLoading.SetActive(true);
        }

        // Stops the Update countdown so no couple animation is played on models being destroyed.
        m_bStartWatch = false;

        IEnumerator itor = null;
        if (m_BoyPlayer != null)
        {
            itor = m_BoyPlayer.DestroyPlayer();
            // Steps the nested enumerator by hand and yields one frame per step, so the
            // destruction spreads over frames within this coroutine.
            while (itor.MoveNext())
            {
                yield return null;
            }
            m_BoyPlayer = null;
        }
        if (m_GirlPlayer != null)
        {
            m_GirlPlayer.DestroyUIRoleCamera();
            itor = m_GirlPlayer.DestroyPlayer();
            while (itor.MoveNext())
            {
                yield return null;
            }
            m_GirlPlayer = null;
        }

        // Release the old slot first; registering returns the fresh position used by
        // CreatePlayerModel.
        m_PlayerPosition = ObjectPosition.ObjectPositionData.UnRegistModelPosition(m_PlayerPosition);
        m_PlayerPosition = ObjectPosition.ObjectPositionData.RegistModelPosition();
        itor = ShowPlayersAsync(level, dataInfo);
        while (itor.MoveNext())
        {
            yield return null;
        }

        if (m_ModelLoading != null)
        {
            m_ModelLoading.SetActive(false);
        }
    }

    /// <summary>
    /// Builds one model per person. With one person, the model occupies the girl slot and gets the
    /// room animations, a UI camera and scrutiny. With two, couple animation lists are built and
    /// used only when both lists have equal length. Any other count creates models but no camera.
    /// </summary>
    IEnumerator ShowPlayersAsync(ushort level, CRankingDataInfo dataInfo)
    {
        if (dataInfo != null && dataInfo.PersonInfos != null)
        {
            IEnumerator itor = null;
            int count = dataInfo.PersonInfos.Count;
            for (int i = 0; i < count; ++i)
            {
                itor = CreatePlayerModel(dataInfo, i, count == 1);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
            if (m_GirlPlayer != null)
            {
                if (count == 1)
                {
                    itor = AnimationLoader.LoadRoomSceneAnimation();
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    // Checked again after the yields, because ClearDatas can null the player
                    // between frames.
                    if (m_GirlPlayer != null)
                    {
                        m_GirlPlayer.CreateUIRoleCamera(m_ShowRectTL.position, m_ShowRectBR.position, m_ShowCamera);
                        m_ScrutinizeControl.TargetPlayer = m_GirlPlayer;
                        m_GirlPlayer.CurrentStyle = PlayerStyleType.Room;
                    }
                }
                else if (count == 2)
                {
                    CoupleAni coupleAni = new CoupleAni();
                    m_BoyAniList = coupleAni.GetListCoupleAni(true, true, m_BoyPlayer, m_GirlPlayer);
                    m_GirlAniList = coupleAni.GetListCoupleAni(true, false, m_GirlPlayer, m_BoyPlayer);
                    // Equal lengths are required because PlayCouplesAinmation picks one random
                    // index for both lists.
                    if (m_BoyPlayer != null && m_GirlPlayer != null && m_BoyAniList.Count == m_GirlAniList.Count)
                    {
                        m_GirlPlayer.CurrentStyle = PlayerStyleType.World;
                        m_BoyPlayer.CurrentStyle = PlayerStyleType.World;
                        m_BoyPlayer.ChangeCurrentLayer(GameLayer.Player_UI, GameLayer.NONE);
                        itor = PrepareCouplesAnimation();
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                        if (m_GirlPlayer != null)
                        {
                            m_GirlPlayer.CreateUIRoleCamera(m_ShowRectTL.position, m_ShowRectBR.position, m_ShowCamera);
                            m_ScrutinizeControl.TargetPlayer = m_GirlPlayer;
                        }
                    }
                }
            }
        }
        else
        {
            Debug.LogError("There is no PersonInfo for No." + level);
        }
    }

    /// <summary>
    /// The role name carries sexType so CreatePlayerModel can find it later. m_bIsBoy comes from
    /// the raw Sex value, so when GetSexType remaps the sex the two can differ.
    /// </summary>
    PlayerBase CreatePlayerLogic(CRankingPlayerInfo info, Sex_Type sexType)
    {
        PlayerBase player = null;
        if (info != null)
        {
            player = PlayerManager.CreateLogic(new BriefAttr()
            {
                m_strRoleName = s_RoleNamePrefix + sexType.ToString(),
                m_bIsBoy = info.Sex == 1,
                m_nSkinColor = info.Skin,
                m_bIsVIP = info.IsVIP,
                m_nVIPLevel = info.VIPLevel,
                m_nTransformId = info.TransformId,
            }, true, info.ItemPacket, info.GenePacket);
        }
        return player;
    }

    /// <summary>
    /// By default the raw Sex value is cast to Sex_Type. When SmallRoleId is non-zero, the person
    /// whose RoleId matches it is Female and any other person is Male, whatever their Sex value.
    /// </summary>
    PrideLor.Client.Common.Sex_Type GetSexType(CRankingDataInfo dataInfo, CRankingPlayerInfo info)
    {
        PrideLor.Client.Common.Sex_Type sexType = (PrideLor.Client.Common.Sex_Type)info.Sex;
        if (dataInfo.SmallRoleId != 0)
        {
            if (info.RoleId == dataInfo.SmallRoleId)
                sexType = PrideLor.Client.Common.Sex_Type.Female;
            else
                sexType = PrideLor.Client.Common.Sex_Type.Male;
        }
        return sexType;
    }

    /// <summary>
    /// Destroys any model left under the same name, creates the player at the registered position
    /// and stores it in the girl or boy slot, then creates its physics. An index past the end only
    /// logs an error.
    /// </summary>
    IEnumerator CreatePlayerModel(CRankingDataInfo dataInfo, int index, bool isSingle)
    {
        if (dataInfo != null && dataInfo.PersonInfos != null && dataInfo.PersonInfos.Count > index)
        {
            CRankingPlayerInfo info = dataInfo.PersonInfos[index];
            Sex_Type sexType = GetSexType(dataInfo, info);

            PlayerBase player = null;
            GameObject tmpGo = GameObject.Find(s_RoleNamePrefix + sexType.ToString());
            if (tmpGo != null)
            {
                player = tmpGo.GetComponent<PlayerBase>();
                if (player != null)
                {
                    IEnumerator itor = null;
                    itor = player.DestroyPlayer();
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
                else
                {
                    Debug.LogError("Can't find component NewPlayer in GameObject " + s_RoleNamePrefix + info.Sex);
                }
            }

            player = CreatePlayerLogic(info, sexType);

            if (player != null)
            {
                player.cachedTransform.position = m_PlayerPosition;

                // A single person always goes to the girl slot, because ShowPlayersAsync sets up
                // the camera and scrutiny only on m_GirlPlayer.
                if (isSingle || sexType == PrideLor.Client.Common.Sex_Type.Female)
                {
                    m_GirlPlayer = player;
                }
                else
                {
                    m_BoyPlayer = player;
                }

                IEnumerator itor = player.CreatePhysics(false);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
            else
            {
                Debug.LogError("NewPlayer create failed.");
            }
        }
        else
        {
            Debug.LogError("Function CreatePlayerModel's parameter 'info' is null.");
        }
    }

    /// <summary>
    /// Prepares the boy's couple animations and then the girl's. Each RoleStyle is cast to
    /// PlayerWorldStyle, and a null style only logs a warning. The first random pair is then
    /// played.
    /// </summary>
    IEnumerator PrepareCouplesAnimation()
    {
        if (m_BoyPlayer != null && m_GirlPlayer != null)
        {
            IEnumerator itor = null;

            //boy
            PlayerWorldStyle boyStyle = (PlayerWorldStyle)m_BoyPlayer.RoleStyle;
            if (boyStyle != null)
            {
                itor = boyStyle.PrepareCoupleAnimation(true, gameObject, m_BoyAniList);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
            else
            {
                Debug.LogWarning("Boy PlayerWorldStyle can not be null.");
            }

            //girl
            PlayerWorldStyle girlStyle = (PlayerWorldStyle)m_GirlPlayer.RoleStyle;
            if (girlStyle != null)
            {
                itor = girlStyle.PrepareCoupleAnimation(false, gameObject, m_GirlAniList);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
            else
            {
                Debug.LogWarning("Girl PlayerWorldStyle can not be null.");
            }
            PlayCouplesAinmation();
        }
        else
        {
            Debug.LogError("girl or boy player object is null.");
        }
    }

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so with 4 entries the index is 0 to 3. The
    /// same index is read from both lists to keep the boy and girl animations matched. Empty names
    /// are skipped for that player only.
    /// </summary>
    private void PlayCouplesAinmation()
    {
        if (m_GirlAniList != null)
        {
            int count = m_GirlAniList.Count;
            if (count > 0)
            {
                int index = Random.Range(0, count);
                string boyAni = m_BoyAniList[index];
                if (!string.IsNullOrEmpty(boyAni))
                {
                    PlayerWorldStyle boyStyle = (PlayerWorldStyle)m_BoyPlayer.RoleStyle;
                    if (boyStyle != null)
                    {
                        boyStyle.PlaySingleAnimation(boyAni);
                    }
                }

                string girlAni = m_GirlAniList[index];
                if (!string.IsNullOrEmpty(girlAni))
                {
                    PlayerWorldStyle girlStyle = (PlayerWorldStyle)m_GirlPlayer.RoleStyle;
                    if (girlStyle != null)
                    {
                        girlStyle.PlaySingleAnimation(girlAni);
                    }
                }
            }
        }
        else
        {
            Debug.LogError("There is no couples animation list.");
        }
    }

    /// <summary>
    /// Re-arms the countdown to 2 seconds. Update then plays the next random pair once it drops
    /// below zero.
    /// </summary>
    void PlayAinmationEvent(AnimationEvent aEvent)
    {
        m_CoupleAniInterval = 2f;
        m_bStartWatch = true;
    }

    /// <summary>
    /// Gives the grid the item prefab for the current type and instantiates its column titles under
    /// the detail panel. The prefab's world position is used as the local position. When the type
    /// has no group, neither the grid prefab nor m_DetailColNames changes.
    /// </summary>
    void AttachPrefabs()
    {
        if (s_DetailPrefabsDic != null)
        {
            DetailPrefabGroup group = null;
            if (s_DetailPrefabsDic.TryGetValue(m_nTypeId, out group))
            {
                m_DetailGrid.DetailItemPrefab = group.ItemPrefab;

                if (group.ColTitlePrefab != null)
                {
                    GameObject goColTitle = Object.Instantiate(group.ColTitlePrefab) as GameObject;
                    m_DetailColNames = goColTitle.transform;
                    m_DetailColNames.parent = m_DetailPanel;
                    m_DetailColNames.localPosition = group.ColTitlePrefab.transform.position;
                    m_DetailColNames.localScale = group.ColTitlePrefab.transform.localScale;

                    GlobalFunc.SetFont(goColTitle);
                }
            }
        }
    }

    void DetachPrefabs()
    {
        if (m_DetailColNames != null)
        {
            GameObject.Destroy(m_DetailColNames.gameObject);
        }
    }

    /// <summary>
    /// Writes labels in child order, up to the smaller of the name count and the child count. With
    /// 5 names and 4 children, only 4 labels are set, and children without a UILabel are skipped.
    /// </summary>
    void InitColNames(List<string> names)
    {
        if (names != null)
        {
            if (m_DetailColNames != null)
            {
                int nr_of_elements = (names.Count < m_DetailColNames.childCount) ? names.Count : m_DetailColNames.childCount;
                UILabel lab = null;
                for (int i = 0; i < nr_of_elements; ++i)
                {
                    lab = m_DetailColNames.GetChild(i).GetComponent<UILabel>();
                    if (lab != null)
                    {
                        lab.text = names[i];
                    }
                }
            }
        }
        else
        {
            Debug.LogError("Function InitColNames's parameter is null.");
        }
    }

    /// <summary>
    /// Tab handlers do nothing when the tab is already current. Otherwise they switch the tab,
    /// force the next ShowPlayers to rebuild, request the default model and reload from page 0.
    /// </summary>
    private void OnClickCurWeek()
    {
        if (m_CurrentDetailType != ERankingDetailType.CurrentWeek)
        {
            m_IsChangeCurType = true;
            m_CurrentDetailType = ERankingDetailType.CurrentWeek;
            m_NeedShowDefaultModel = true;
            RequestRankingDetailDatas(0);
        }
    }

    private void OnClickLastWeek()
    {
        if (m_CurrentDetailType != ERankingDetailType.LastWeek)
        {
            m_IsChangeCurType = true;
            m_CurrentDetailType = ERankingDetailType.LastWeek;
            m_NeedShowDefaultModel = true;
            RequestRankingDetailDatas(0);
        }
    }

    /// <summary>
    /// The active tab button is enabled only when param.m_activeOpen was set in InitRankingDetail.
    /// </summary>
    private void OnClickActive()
    {
        if (m_CurrentDetailType != ERankingDetailType.Active)
        {
            m_IsChangeCurType = true;
            m_CurrentDetailType = ERankingDetailType.Active;
            m_NeedShowDefaultModel = true;
            RequestRankingDetailDatas(0);
        }
    }

    /// <summary>
    /// Deactivating the object triggers OnDisable, which unsubscribes from info card messages.
    /// ClearDatas then frees models and position, and the parent re-requests its current page.
    /// </summary>
    private void OnClickClose()
    {
        m_OpenDetail.SendEvent("MainUIBack");
        m_RankingCtrl.ShowDetail(false);
        gameObject.SetActive(false);
        ClearDatas();
        m_RankingCtrl.RerequestCurrentPage();
    }

    /// <summary>
    /// Requests the info card of the first person stored for the selected rank.
    /// </summary>
    private void OnClickInfoCard()
    {
        if (m_CurrentSelectedRankItem != null && m_CurrentSelectedRankItem.CurDataInfo != null)
        {
            CRankingDataInfo dataInfo = RankingData.GetRankingDataInfo(m_CurrentSelectedRankItem.CurDataInfo.Rank);
            if (dataInfo != null && dataInfo.PersonInfos.Count > 0)
            {
                MainLogic.RequestViewInfocard(dataInfo.PersonInfos[0].RoleId);
            }
        }
    }

    /// <summary>
    /// The page data is stored in RankingData first, because ShowNewPlayer later looks entries up
    /// there by rank. The grid gets the default-model flag for this reply only, and the loading
    /// indicator is hidden at the end.
    /// </summary>
    private void OnGetRankingDatasSuc(GameMsgBase msg)
    {
        GameMsg_S2C_GetRankingDatasSuc gotMsg = msg as GameMsg_S2C_GetRankingDatasSuc;
        if (gotMsg != null)
        {
            RankingData.Serialize(gotMsg.RankingDatas);

            if (m_DetailGrid != null)
            {
                m_DetailGrid.RefreshDetailRankingInfos(gotMsg.RankingDatas, gotMsg.Total, gotMsg.CurrentPage, m_NeedShowDefaultModel);
                m_NeedShowDefaultModel = false;
            }

            ShowMyRank(gotMsg.MyRanking);
            m_RankLoading.SetActive(false);
        }
    }

    /// <summary>
    /// Rank 0 means the player is not ranked and shows a tip. Rank 12, for example, shows "NO.12".
    /// </summary>
    private void ShowMyRank(ushort myRank)
    {
        if (myRank > 0)
        {
            m_MyRankingLabel.text = "NO." + myRank;
        }
        else
        {
            m_MyRankingLabel.text = SystemTips.GetTipsContent("Ranking_OutOfRanking");
        }
    }

    /// <summary>
    /// Tears everything down synchronously: flags reset, loading indicators on, column titles
    /// destroyed, position slot released and rule icons hidden. Both models are destroyed
    /// immediately with their UI cameras, unlike the frame-by-frame destruction in ShowNewPlayer.
    /// </summary>
    public void ClearDatas()
    {
        m_NeedShowDefaultModel = false;
        m_bStartWatch = false;
        m_CurrentSelectedRank = 0;
        m_RankLoading.SetActive(true);
        m_ModelLoading.SetActive(true);

        DetachPrefabs();
        m_CurrentSelectedRankItem = null;
        m_PlayerPosition = ObjectPosition.ObjectPositionData.UnRegistModelPosition(m_PlayerPosition);
        m_RankingRules.ReleaseIcon();

        if (m_GirlPlayer != null)
        {
            PlayerBase tmpGirl = m_GirlPlayer;
            tmpGirl.DestroyUIRoleCamera();
            tmpGirl.DestroyPlayerImmediate();
            m_GirlPlayer = null;
        }

        if (m_BoyPlayer != null)
        {
            PlayerBase tmpBoy = m_BoyPlayer;
            tmpBoy.DestroyUIRoleCamera();
            tmpBoy.DestroyPlayerImmediate();
            m_BoyPlayer = null;
        }


    }

    /// <summary>
    /// Only requests the reward info. The window opens when OnGetRewardInfoSuc receives the reply.
    /// </summary>
    private void OnClickOpenRules()
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_GetRankingRewardInfo() { TypeId = m_nTypeId });
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetRankingRewardInfoSuc);
    }

    /// <summary>
    /// The rules window is activated before its content is initialized.
    /// </summary>
    private void OpenRulesWnd()
    {
        ShowRules(true);
        m_RankingRules.InitRulesWnd();
    }

    private void OnGetRewardInfoSuc(GameMsgBase msg)
    {
        OpenRulesWnd();
    }

    /*** PUBLIC ***/
    public void ShowRules(bool isActive)
    {
        m_RankingRules.gameObject.SetActive(isActive);
    }

    /// <summary>
    /// Hides the model UI cameras while the info card is shown and restores them when it closes.
    /// </summary>
    void OnShowInfoCard(bool showOrNot)
    {
        if (m_BoyPlayer != null && m_BoyPlayer.UIRoleCamera != null)
        {
            m_BoyPlayer.UIRoleCamera.gameObject.SetActive(!showOrNot);
        }
        if (m_GirlPlayer != null && m_GirlPlayer.UIRoleCamera != null)
        {
            m_GirlPlayer.UIRoleCamera.gameObject.SetActive(!showOrNot);
        }
    }

    /// <summary>
    /// Builds the map only when all three serialized lists have equal length; otherwise it stays
    /// empty and AttachPrefabs finds no group. Dictionary.Add throws on a repeated type id.
    /// </summary>
    void Awake()
    {
        if (s_DetailPrefabsDic == null)
        {
            s_DetailPrefabsDic = new Dictionary<byte, DetailPrefabGroup>();
            int nr_of_pairs = m_TypeIds.Count;

            if (nr_of_pairs == m_ColTitlePrefabs.Count && nr_of_pairs == m_ItemPrefabs.Count)
            {
                for (int i = 0; i < nr_of_pairs; ++i)
                {
                    s_DetailPrefabsDic.Add(m_TypeIds[i], new DetailPrefabGroup()
                    {
                        TypeId = m_TypeIds[i],
                        ColTitlePrefab = m_ColTitlePrefabs[i],
                        ItemPrefab = m_ItemPrefabs[i]
                    });
                }
            }
        }
    }

    /// <summary>
    /// Routes both server replies to this panel's handlers.
    /// </summary>
    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRankingDatasSuc, new NetMsgProcessor(OnGetRankingDatasSuc));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRankingRewardInfoSuc, new NetMsgProcessor(OnGetRewardInfoSuc));
    }

    /// <summary>
    /// With an interval of 2 and a deltaTime of 0.5, the value reaches 0 on the fourth frame, which
    /// is not below 0, so the pair plays on the fifth frame. Only one pair plays until
    /// PlayAinmationEvent re-arms the countdown.
    /// </summary>
    void Update()
    {
        if (m_bStartWatch)
        {
            m_CoupleAniInterval -= Time.deltaTime;
            if (m_CoupleAniInterval < 0)
            {
                m_bStartWatch = false;
                PlayCouplesAinmation();
            }
        }
    }
}
