/*
 * Drives the star show scene. On entry it maps the scene's stand-point arrays by role, hides the
 * main player and creates a hidden agent NPC. Unless they are disabled, it also places one ranked
 * player on its stand for each headline entry. Server replies feed it: agent info restarts the
 * RefreshNpc coroutine, which builds or re-dresses the agent and may greet, and a successful gift
 * reply starts AgentGreet. SwitchTab shows the parts for the chosen tab and starts or stops the
 * agent coroutines, which are started by name so they can be stopped by name. A greeting ends
 * through the music callback, which hides the greet text and restores the agent's face, and
 * OnReleaseScene stops coroutines and destroys the created players.
 */
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Logic.StarShow;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic;
using PrideLor.Client.Data.StarShow;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Tips;

/// <summary>
/// 明星秀场景
/// </summary>
public class StarShowScene : IScenceType 
{
    /// <summary>
    /// Entries are keyed by casting each stand's array index in BuildPosition, so the declaration
    /// order must match the order of the scene behaviour's StandPlayerPosition array: Background is
    /// stand 0 and HeadlineCollider is stand 4.
    /// </summary>
    private enum ScenePositionType
    {
        Background = 0,
        Headline_Male,
        Headline_Female,
        Agent_Npc,
        HeadlineCollider,

        /// <summary>
        /// Max equals the number of stand types declared above it.
        /// </summary>
        Max,
    }

    /// <summary>
    /// Stand transforms per position type, filled by BuildPosition on scene entry; every position
    /// lookup goes through GetTransformArrByType, so this must be built before any role is placed.
    /// </summary>
    private Dictionary<ScenePositionType, Transform[]> m_PosDic;

    /// <summary>
    /// Ranked players, each added only after its body is built; destroyed and set to null in
    /// OnReleaseScene.
    /// </summary>
    private List<PlayerBase> m_HeadLineRoleList;

    /// <summary>
    /// Logic player for the agent, created without a body on entry; RefreshNpc later builds its
    /// body or changes its clothes.
    /// </summary>
    private PlayerBase m_AgentNpc;

    /// <summary>
    /// Cloth set the agent currently wears; 0 means none yet, and because RefreshNpc only accepts
    /// ids above 0, the first refresh with valid info always dresses the NPC.
    /// </summary>
    private byte m_CurAgentId;

    private CStarShowDataMgr dataMgr;

    private GlobMusicCtrl m_MusicCtrl;

    /// <summary>
    /// Optional receiver for showing and hiding the greeting text; when null, greetings still play
    /// voice, face and action without text.
    /// </summary>
    private IStarShowGreetHandle m_GreetHandle;

    /// <summary>
    /// Role ids per sex in the order the headline list was read, so a clicked stand index maps to
    /// the id at that position.
    /// </summary>
    private Dictionary<Sex_Type, List<uint>> m_IdListDic;

    /// <summary>
    /// Latest agent state from the server; its m_NeedGreet flag is cleared after one greeting so
    /// later refreshes do not repeat it.
    /// </summary>
    private StarShowAgentInfo m_AgentInfo;

    private CItemInfoManager m_ItemDataMgr;

    public IStarShowGreetHandle GreetHandle
    {
        set { m_GreetHandle = value; }
    }

    /// <summary>
    /// 点击排行榜
    /// </summary>
    public void OnClickHeadline(Sex_Type sex, byte index)
    {
        // Unknown sex, an index past the end of the list or an id of 0 do nothing; for example,
        // clicking female index 2 with three female ids requests the info card of the third id.
        if (m_IdListDic != null && m_IdListDic.ContainsKey(sex)) 
        {
            var idList = m_IdListDic[sex];
            if (idList != null && index < idList.Count) 
            {
                var id = idList[index];
                if (id > 0) 
                {
                    MainLogic.RequestViewInfocard(id);
                }
            }
        }
    }

    /// <summary>
    /// 显示排行榜角色头顶的称号
    /// </summary>
    public void ShowHeadlineTitle(bool isShow) 
    {
        // Only the title above each ranked player is toggled; null players and players without a
        // title are skipped.
        if (m_HeadLineRoleList != null) 
        {
            PlayerBase role = null;
            for (int i = 0; i < m_HeadLineRoleList.Count; i++) 
            {
                role = m_HeadLineRoleList[i];
                if ((role != null) && (role.RoleTitle != null)) 
                {
                    role.RoleTitle.EnableTitle(isShow);
                }
            }
        }
    }

    /// <summary>
    /// Created lazily: the first access adds a GlobMusicCtrl component to this game object, and
    /// later accesses reuse it.
    /// </summary>
    private GlobMusicCtrl MusicCtrl 
    {
        get 
        {
            if (m_MusicCtrl == null)
            {
                m_MusicCtrl = gameObject.AddComponent<GlobMusicCtrl>();
            }
            return m_MusicCtrl;
        }
    }

    private void Start() 
    {
        // Both replies can arrive at any time while the scene is alive, including before the agent
        // body exists.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetAgentInfoRes, OnGetAgentInfoRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_SendGiftRes, OnSendGiftRes);
    }

    private void OnSendGiftRes(GameMsgBase Msg)
    {
        GameMsg_S2C_StarShow_SendGiftRes rsp = Msg as GameMsg_S2C_StarShow_SendGiftRes;
        // Only a successful gift reply triggers a greeting; the data manager picks the greet id
        // from the items that were sent.
        if (rsp != null && rsp.m_Res == StarShowGiftRes.Success)
        {
            var id = dataMgr.GetGreedIdBySendPresent(rsp.m_ItemList);
            // Started by name so SwitchTab can stop it with StopCoroutine("AgentGreet").
            StartCoroutine("AgentGreet", id);
        }
    }

    private void OnGetAgentInfoRes(GameMsgBase Msg)
    {
        GameMsg_S2C_StarShow_GetAgentInfoRes rsp = Msg as GameMsg_S2C_StarShow_GetAgentInfoRes;
        if (rsp != null)
        {
            // A refresh still running is stopped before the new info replaces the old one, so two
            // refreshes never dress the NPC at the same time.
            StopCoroutine("RefreshNpc");
            m_AgentInfo = rsp.m_AgentInfo;
            StartCoroutine("RefreshNpc");
        }
    }

    public override IEnumerator IEPlayerEnterScene(bool bNewStyle)
    {
        // The data managers are cached first because every later step reads them.
        dataMgr = StaticData.StarShowDataMgr;
        m_ItemDataMgr = StaticData.ItemDataMgr;

        // Stand points must be mapped before any player is placed on them.
        BuildPosition();

        // Paired with MoveBackMainPlayer in OnReleaseScene.
        StarShowData.RemoveMainPlayer();

        // Only the agent's logic is created here; its body is built by RefreshNpc when agent info
        // arrives or the agent tab opens.
        m_AgentNpc = CreatAgentNpc();

        if (!StarShowData.HideHeadlinePlayer) 
        {
            // Run inline so scene entry does not finish until every ranked player has been built.
            IEnumerator itor = CreateHealineRoles();
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }
    
    private PlayerBase CreatAgentNpc() 
    {
        // The agent is a female logic player with skin color 1 and a name from the tips table; it
        // starts hidden, and SwitchTab shows it on the agent tab.
        BriefAttr attr = new BriefAttr();
        attr.m_strRoleName = SystemTips.GetTipsContent("StarShow_NpcName");
        attr.m_bIsBoy = false;
        attr.m_nSkinColor = 1;
        PlayerBase player = PlayerManager.CreateLogic(attr, true, null, null, false);
        if (player != null) 
        {
            player.IsToShow = false;
        }
        return player;
    }

    /// <summary>
    /// 根据clothId换服装或者创建新npc
    /// </summary>
    private IEnumerator RefreshNpc() 
    {
        IEnumerator itor = null;
        // With no agent info the coroutine ends at once. For example, worn set 3 and new set 5
        // with a built body runs ChangeCloth(3, 5) and then stores 5; a repeated id skips dressing
        // and only greets if flagged.
        if (m_AgentInfo != null) 
        {
            byte clothId = m_AgentInfo.m_nAgentClothId;
            if (clothId > 0)
            {
                if (m_CurAgentId != clothId)
                {
                    // A built body is re-dressed part by part; otherwise the whole NPC is built
                    // with the new set.
                    if (m_AgentNpc.BodyCreated)
                    {
                        itor = ChangeCloth(m_CurAgentId, clothId);
                        while (itor.MoveNext()) 
                        {
                            yield return null;
                        }
                    }
                    else
                    {
                        itor = CreateNpc(clothId);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }
                    // Stored only after dressing finishes, so if the coroutine is stopped midway
                    // the old id remains and the next refresh dresses again.
                    m_CurAgentId = clothId;
                }

                // Greets once per flagged server info; the flag is cleared only after the greeting
                // coroutine has run to its end.
                if (m_AgentInfo.m_NeedGreet) 
                {
                    itor = AgentGreet(m_AgentInfo.m_nGreetId);
                    while (itor.MoveNext()) 
                    {
                        yield return null;
                    }
                    m_AgentInfo.m_NeedGreet = false;
                }
            }
            else Debug.LogError("StarShowScene.RefreshNpc clothId should larger than 0, clothId:" + clothId);
        }
    }

    /// <summary>
    /// 换装
    /// </summary>
    private IEnumerator ChangeCloth(byte oldId, byte newId)
    {
        // Parts of the old set that the new set lacks are unloaded first, then each part of the
        // new set is loaded in turn.
        if (dataMgr != null)
        {
            List<ItemCloth_Type> oldPartList = dataMgr.GetAgentPartListById(oldId);
            Dictionary<ItemCloth_Type, uint> newClothDic = dataMgr.GetAgentClothDicById(newId);
            IEnumerator itor = null;
            ItemCloth_Type type = ItemCloth_Type.ItemCloth_Type_Begin;
            //卸载不要的服装
            for (int i = 0; oldPartList != null && i < oldPartList.Count; i++) 
            {
                type = oldPartList[i];
                // For example, old set Hair and Suit with new set Hair, Body and Leg: Suit is
                // unloaded here, while Hair stays and is reloaded below.
                if (newClothDic == null || !newClothDic.ContainsKey(type))
                {
                    itor = m_AgentNpc.UnloadBodyPartAsync(type, true, false);
                    while (itor.MoveNext()) 
                    {
                        yield return null;
                    }
                }
            }

            //换衣
            if (newClothDic != null)
            {
                uint clothId = 0;
                CItemInfo itemInfo = null;
                foreach (ItemCloth_Type clothType in newClothDic.Keys) 
                {
                    clothId = newClothDic[clothType];
                    // An id of 0 marks an empty slot and is skipped.
                    if (clothId > 0 && m_ItemDataMgr != null) 
                    {
                        itemInfo = m_ItemDataMgr.GetByID(clothId);
                        if (itemInfo != null) 
                        {
                            // The item must be a cloth whose slot equals the dictionary key;
                            // otherwise it is logged and skipped.
                            if (itemInfo.IsCloth() && itemInfo.GetClothPos() == (int)clothType)
                            {
                                // Suit and Body/Leg exclude each other: loading Body or Leg first
                                // removes any suit, and loading a suit first removes both Body and
                                // Leg.
                                if (clothType == ItemCloth_Type.ItemCloth_Type_Leg
                                    || clothType == ItemCloth_Type.ItemCloth_Type_Body) 
                                {
                                    itor = m_AgentNpc.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Suit, false, false);
                                    while (itor.MoveNext())
                                    {
                                        yield return null;
                                    }
                                }
                                if (clothType == ItemCloth_Type.ItemCloth_Type_Suit) 
                                {
                                    itor = m_AgentNpc.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Leg, false, false);
                                    while (itor.MoveNext())
                                    {
                                        yield return null;
                                    }
                                    itor = m_AgentNpc.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Body, false, false);
                                    while (itor.MoveNext())
                                    {
                                        yield return null;
                                    }
                                }
                               
                                // Unlike the face loads in AgentGreet and RevertFace, which pass
                                // null, this load passes the item's ExcludeItems.
                                itor = m_AgentNpc.LoadBodyPartAsync(itemInfo.m_nType, clothType, itemInfo.m_strAtlas + CommonDef.RES_CLOTH_EXTENSION, itemInfo.ExcludeItems, false);
                                while (itor.MoveNext())
                                {
                                    yield return null;
                                }
                            }
                            else Debug.LogError("StarShowScene.ChangeCloth clothId:" + clothId + " is not " + clothType);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 创建npc
    /// </summary>
    private IEnumerator CreateNpc(byte clothId) 
    {
        IEnumerator itor = null;

        //换装
        Dictionary<ItemCloth_Type, string> cloths = null;
        if (dataMgr != null) 
        {
            // Cloth ids are turned into resource names, then missing basic slots are filled with
            // female defaults, matching the female agent.
            cloths = ParseClothDic(dataMgr.GetAgentClothDicById(clothId));
        }
        AddDefault(cloths, false);

        //创建
        if (m_AgentNpc != null) 
        {
            m_AgentNpc.IgnoreSync = true;    
            // The agent is built with false here, while ranked players pass true.
            itor = m_AgentNpc.CreatePhysics(false, cloths);
            while (itor.MoveNext())
            {
                yield return null;
            }

            //设置位置
            Transform pos = GetNpcPosition(0);
            if (pos != null) 
            {
                m_AgentNpc.transform.position = pos.position;
                m_AgentNpc.transform.rotation = pos.rotation;
            }
            // The agent style is set after the body exists; AgentGreet later casts RoleStyle to
            // PlayerStarShowAgentStyle.
            m_AgentNpc.CurrentStyle = PlayerStyleType.StarShowAgent;
        }
        else Debug.LogError("StarShowScene.CreateNpc m_AgentNpc can not be null");
    }

    private void AddDefault(Dictionary<ItemCloth_Type, string> clothNameDic, bool isBoy) 
    {
        if (clothNameDic == null)
        {
            clothNameDic = new Dictionary<ItemCloth_Type, string>();
        }
        // Only slots the caller left empty get initial equipment for the given sex, so existing
        // entries win; the passed dictionary is changed in place.
        if (!clothNameDic.ContainsKey(ItemCloth_Type.ItemCloth_Type_Hair))
        {
            clothNameDic.Add(ItemCloth_Type.ItemCloth_Type_Hair, SystemSetting.GetInitEquip("hair", isBoy));
        }
        if (!clothNameDic.ContainsKey(ItemCloth_Type.ItemCloth_Type_Face))
        {
            clothNameDic.Add(ItemCloth_Type.ItemCloth_Type_Face, SystemSetting.GetInitEquip("face", isBoy));
        }

        // Body and Leg defaults are added only when there is no Suit, so a suit is never joined by
        // default upper or lower clothes.
        if (!clothNameDic.ContainsKey(ItemCloth_Type.ItemCloth_Type_Suit))
        {

            if (!clothNameDic.ContainsKey(ItemCloth_Type.ItemCloth_Type_Body))
            {
                clothNameDic.Add(ItemCloth_Type.ItemCloth_Type_Body, SystemSetting.GetInitEquip("cloth", isBoy));
            }
            if (!clothNameDic.ContainsKey(ItemCloth_Type.ItemCloth_Type_Leg))
            {
                clothNameDic.Add(ItemCloth_Type.ItemCloth_Type_Leg, SystemSetting.GetInitEquip("leg", isBoy));
            }
        }
        
        if (!clothNameDic.ContainsKey(ItemCloth_Type.ItemCloth_Type_Feet))
        {
            clothNameDic.Add(ItemCloth_Type.ItemCloth_Type_Feet, SystemSetting.GetInitEquip("foot", isBoy));
        }
        if (!clothNameDic.ContainsKey(ItemCloth_Type.ItemCloth_Type_Gloves))
        {
            clothNameDic.Add(ItemCloth_Type.ItemCloth_Type_Gloves, SystemSetting.GetInitEquip("gloves", isBoy));
        }
    }

    private IEnumerator AgentGreet(byte greedId) 
    {
        IEnumerator itor = null;
        // A gift reply can start a greeting before RefreshNpc has built the body, so it waits here
        // frame by frame. Then it waits for the style to awake and the voice to load, swaps in the
        // expression face, plays the voice, shows the text and plays the action; stopping the
        // coroutine during any wait leaves the greeting unplayed.
        while (!m_AgentNpc.BodyCreated) 
        {
            yield return null;
        }

        if (dataMgr != null) 
        {
            CStarShowGreetInfo info = dataMgr.GetGreetInfoById(greedId);
            if (info != null) 
            {
                if (m_ItemDataMgr != null) 
                {
                    CItemInfo itemInfo = m_ItemDataMgr.GetByID(info.ExpressionId);
                    if (m_AgentNpc != null) 
                    {
                        PlayerStyle style = m_AgentNpc.RoleStyle;
                        if (style != null)
                        {
                            while (!style.HasAwaked) 
                            {
                                yield return null;
                            }

                            if (MusicCtrl != null)
                            {
                                MusicCtrl.LoadMusic(info.Voice);
                                while (!MusicCtrl.IsLoadFinish)
                                {
                                    yield return null;
                                }
                            }
                            
                            // The expression is applied only when it is a valid face cloth;
                            // otherwise the current face stays.
                            if (itemInfo != null && itemInfo.m_nType > 0 
                                && itemInfo.IsCloth() && itemInfo.GetClothPos() == (int)ItemCloth_Type.ItemCloth_Type_Face) 
                            {
                                 itor = m_AgentNpc.LoadBodyPartAsync(itemInfo.m_nType, ItemCloth_Type.ItemCloth_Type_Face, itemInfo.m_strAtlas + CommonDef.RES_CLOTH_EXTENSION, null, false); 
                                 while (itor.MoveNext()) 
                                 {
                                     yield return null;
                                 }   
                            }
                            if (MusicCtrl != null)
                            {
                                // OnFinishGreet runs once the voice has played, hiding the text
                                // and starting RevertFace.
                                MusicCtrl.PlayMusicAfterLoad(OnFinishGreet);
                            }
                            
                            if (m_GreetHandle != null) 
                            {
                                // Agent stand 1 marks where the greet text appears; it is
                                // projected to screen space with z set to 0, falling back to the
                                // origin when the stand or camera is missing.
                                Transform trans = GetNpcPosition(1);
                                Camera cam = CommonLogicData.CurrentSceneCamera;
                                Vector3 screenPoint = Vector3.zero;
                                if (trans != null && cam != null)
                                {
                                    screenPoint = cam.WorldToScreenPoint(trans.position);
                                    screenPoint.z = 0;
                                }
                                m_GreetHandle.OnGreet(info.Greet, screenPoint);
                            }
                            PlayerStarShowAgentStyle agentStyle = style as PlayerStarShowAgentStyle;
                            if (agentStyle != null)
                            {
                                agentStyle.PlayHello(info.Action);
                            }
                            else Debug.LogError("StarShowScene.AgentGreet agentStyle can not be null");
                        }
                        else Debug.LogError("StarShowScene.AgentGreet style can not be null");
                    }
                    else Debug.LogError("StarShowScene.AgentGreet m_AgentNpc can not be null");
                }
            }
            else Debug.LogError("StarShowScene.AgentGreet info can not be null");
        }
    }

    private void OnFinishGreet() 
    {
        if (m_GreetHandle != null) 
        {
            m_GreetHandle.OnHideGreet();
        }

        // Started by name so SwitchTab can stop it when leaving the agent tab.
        StartCoroutine("RevertFace");
    }

    private IEnumerator RevertFace() 
    {
        uint id = 0;
        // Reloads the face part of the current cloth set to undo the expression face from
        // AgentGreet; a set with no face part (id 0) leaves the expression in place.
        if (dataMgr != null) 
        {
            id = dataMgr.GetAgentClothPart(m_CurAgentId, ItemCloth_Type.ItemCloth_Type_Face);
        }
        if (id > 0 && m_ItemDataMgr != null) 
        {
            CItemInfo itemInfo = m_ItemDataMgr.GetByID(id);
            if (itemInfo != null && itemInfo.IsCloth() && itemInfo.GetClothPos() == (int)ItemCloth_Type.ItemCloth_Type_Face) 
            {
                IEnumerator itor = m_AgentNpc.LoadBodyPartAsync(itemInfo.m_nType, ItemCloth_Type.ItemCloth_Type_Face, itemInfo.m_strAtlas + CommonDef.RES_CLOTH_EXTENSION, null, false);
                while (itor.MoveNext()) 
                {
                    yield return null;
                }
            }
        }
    }

    public override void OnReleaseScene()
    {
        // Stopped first so no coroutine keeps working on players that are about to be destroyed.
        StopAllCoroutines();

        StarShowData.MoveBackMainPlayer();
        
        PlayerBase player = null;
        //npc
        player = m_AgentNpc;
        player.DestroyPlayerImmediate();
        m_AgentNpc = null;

        //排行榜
        if (m_HeadLineRoleList != null) 
        {       
            // Each non-null ranked player is destroyed; the list is then cleared and dropped, so
            // SwitchTab and ShowHeadlineTitle skip it.
            for (int i = 0; i < m_HeadLineRoleList.Count; i++)
            {
                player = m_HeadLineRoleList[i];
                if (player != null)
                {
                    player.DestroyPlayerImmediate();
                }
            }
            m_HeadLineRoleList.Clear();
            m_HeadLineRoleList = null;
        }

        if (MusicCtrl != null) 
        {
            // Reading MusicCtrl here adds the component if no greeting ever created it.
            MusicCtrl.ReleaseMusic();
        }
    }

    /// <summary>
    /// 切换视图，显示或者隐藏对应的组件
    /// </summary>
    public void SwitchTab(StarShowTabType type)
    {
        // True only on the headline tab when ranked players are not hidden; the background and the
        // colliders are then set opposite each other.
        bool isHeadlineTabShow = type == StarShowTabType.Headline && !StarShowData.HideHeadlinePlayer;//排行榜tab展示

        //背景
        Transform[] bgPosArr = GetTransformArrByType(ScenePositionType.Background);
        if (bgPosArr != null)
        {
            Transform bg = null;
            for (int i = 0; i < bgPosArr.Length; i++) 
            {
                bg = bgPosArr[i];
                if (bg != null)
                {
                    bg.gameObject.SetActive(!isHeadlineTabShow);
                }
            }
        }

        //碰撞
        bgPosArr = GetTransformArrByType(ScenePositionType.HeadlineCollider);
        // The collider stands are active only while the ranked players are shown.
        if (bgPosArr != null) 
        {
            Transform bg = null;
            for (int i = 0; i < bgPosArr.Length; i++) 
            {
                bg = bgPosArr[i];
                if (bg != null) 
                {
                    bg.gameObject.SetActive(isHeadlineTabShow);
                }
            }
        }

        //头顶npc显示
        if (m_HeadLineRoleList != null)
        {
            PlayerBase player = null;
            for (int i = 0; i < m_HeadLineRoleList.Count; i++) 
            {
                player = m_HeadLineRoleList[i];
                if (player != null) 
                {
                    player.IsToShow = isHeadlineTabShow;
                }
            }
        }

        bool isAgentTabShow = type == StarShowTabType.Agent;   //经纪人tab展示
        // Opening the agent tab restarts the refresh so the NPC is dressed and any pending
        // greeting plays; any other tab stops the refresh, the greeting and the face revert.
        if (isAgentTabShow)
        {
            StopCoroutine("RefreshNpc");
            StartCoroutine("RefreshNpc");
        }
        else 
        {
            StopCoroutine("RefreshNpc");
            StopCoroutine("AgentGreet");
            StopCoroutine("RevertFace");
        }

        //展示台
        Transform[] posArr = GetTransformArrByType(ScenePositionType.Agent_Npc);
        // Agent stand objects and the agent itself are shown only on the agent tab.
        if (posArr != null) 
        {
            Transform trans = null;
            for (int i = 0; i < posArr.Length; i++) 
            {
                trans = posArr[i];
                if (trans != null)
                {
                    trans.gameObject.SetActive(isAgentTabShow);
                }
            }
        }

        //npc
        if (m_AgentNpc != null) 
        {
            m_AgentNpc.IsToShow = isAgentTabShow;
        }    
    }

    /// <summary>
    /// 切换背景与角色
    /// </summary>
    private void ShowBg(bool isShow) 
    {
        //背景
        Transform[] posArr = GetTransformArrByType(ScenePositionType.Background);
        // Background and ranked players are shown opposite each other: true shows the background
        // and hides the players.
        if (posArr != null)
        {
            Transform trans = null;
            for (int i = 0; i < posArr.Length; i++)
            {
                trans = posArr[i];
                if (trans != null)
                {
                    trans.gameObject.SetActive(isShow);
                }
            }
        }

        //头顶npc显示
        if (m_HeadLineRoleList != null) 
        {
            PlayerBase player = null;
            for (int i = 0; i < m_HeadLineRoleList.Count; i++) 
            {
                player = m_HeadLineRoleList[i];
                if (player != null) 
                {
                    player.IsToShow = !isShow;
                }
            }
        }
    }

    public Transform GetNpcPosition(int i) 
    {
        Transform[] posArr = GetTransformArrByType(ScenePositionType.Agent_Npc);
        // Returns null for an index past the end or when no Agent_Npc stands were mapped.
        if (posArr != null && i < posArr.Length)
        {
            return posArr[i];
        }
        return null;
    }

    private IEnumerator CreateHealineRoles()
    {
        #region 排行榜角色
        IEnumerator itor = null;

        // Both the player list and the id lists are rebuilt fresh on each call.
        m_HeadLineRoleList = new List<PlayerBase>();
        Dictionary<Sex_Type, List<StarShowHeadlineRole>> roleDic = StarShowData.HeadLineRoleDic;
        List<StarShowHeadlineRole> roleList = null;
        m_IdListDic = new Dictionary<Sex_Type, List<uint>>();
        List<uint> idList = null;
        StarShowHeadlineRole role = null;
        // For each sex, ids and players are added in list order, skipping null roles; players are
        // built one after another, each on the stand with the same index in that sex's position
        // array.
        foreach (var sexType in roleDic.Keys)
        {
            idList = new List<uint>();
            m_IdListDic.Add(sexType, idList);

            roleList = roleDic[sexType];
            if (roleList != null)
            {
                for (int i = 0; i < roleList.Count; i++)
                {
                    role = roleList[i];
                    if (role != null)
                    {
                        idList.Add(role.m_nRoleId);

                        itor = CreateHeadlinePlayer(role, sexType, i);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }
                }
            }
        }

        #endregion
    }

    private Transform GetHeadlinePos(Sex_Type sexType, int index) 
    {
        // Male roles use Headline_Male stands; every other sex uses Headline_Female.
        Transform[] posArr = GetTransformArrByType(GetPosTypeBySexType(sexType));
        if (posArr != null && index < posArr.Length)
        {
            return posArr[index];
        }
        return null;
    }

    private Transform[] GetTransformArrByType(ScenePositionType type)
    {
        Transform[] posArr = null;
        // A missing type gives null, but m_PosDic itself must already have been built by
        // BuildPosition.
        m_PosDic.TryGetValue(type, out posArr);
        return posArr;
    }

    private ScenePositionType GetPosTypeBySexType(Sex_Type sexType) 
    {
        return (sexType == Sex_Type.Male ? ScenePositionType.Headline_Male : ScenePositionType.Headline_Female);
    }

    private IEnumerator CreateHeadlinePlayer(StarShowHeadlineRole role, Sex_Type sexType, int index)
    {
        if (role != null)
        {
            BriefAttr attr = new BriefAttr();
            // Id and name come from the ranking entry; sex picks both the default clothes and the
            // stand array.
            attr.m_nRoleID = role.m_nRoleId;
            attr.m_strRoleName = role.m_StrName;
            
            attr.m_bIsBoy = sexType == Sex_Type.Male ? true : false;
            PlayerBase player = PlayerManager.CreateLogic(attr, true, null, null, false);
            if (player != null)
            {
                player.IgnoreSync = true;

                // The role's clothes become resource names, then missing slots get defaults for
                // its sex.
                Dictionary<ItemCloth_Type, string> cloths = ParseClothDic(role.m_ClothDic);
                AddDefault(cloths, attr.m_bIsBoy);
                IEnumerator itor = player.CreatePhysics(true, cloths);
                while (itor.MoveNext())
                {
                    yield return null;
                }

                //设置位置
                Transform transPos = GetHeadlinePos(sexType, index);
                if (transPos != null)
                {
                    // Only the position is copied from the stand, whereas the agent in CreateNpc
                    // also takes the stand rotation.
                    player.transform.position = transPos.position;
                }

                player.CurrentStyle = PlayerStyleType.StarShowHeadline;
                PlayerStyle playerStyle = player.RoleStyle;
                if (playerStyle != null)
                {
                }
                else Debug.LogError("StarShowScene.CreateHeadlinePlayer playerStyle can not be null");
                PlayerStarShowHeadlineStyle style = player.RoleStyle as PlayerStarShowHeadlineStyle;
                if (style != null)
                {
                    // The animation is chosen by sex and rank index.
                    style.PlayAnimation(sexType, index);
                }

                if (m_HeadLineRoleList != null)
                {
                    m_HeadLineRoleList.Add(player);
                }
            }
        }
    }

    private Dictionary<ItemCloth_Type, string> ParseClothDic(Dictionary<ItemCloth_Type, uint> cloths) 
    {
        // Each part's item id is mapped to the item's atlas name plus ".clh"; ids with no item
        // data are dropped, leaving slots for AddDefault to fill. The result is never null.
        Dictionary<ItemCloth_Type, string> clothNameDic = new Dictionary<ItemCloth_Type, string>();
        if (cloths != null)
        {
            CItemInfo itemInfo = null;
            foreach (var part in cloths.Keys)
            {
                itemInfo = StaticData.ItemDataMgr.GetByID(cloths[part]);
                if (itemInfo != null)
                {
                    clothNameDic.Add(part, itemInfo.m_strAtlas + ".clh");
                }
            }
        }

        return clothNameDic;
    }

    private void BuildPosition() 
    {
        // The map is rebuilt from scratch on each entry; stand i of the scene behaviour becomes
        // position type i, so a null stand leaves that type unmapped and lookups for it return
        // null.
        SceneBehaviourBase sceneBehaviour = CommonLogicData.CurrentSceneBehaviour;
        if (sceneBehaviour != null) 
        {
            if (m_PosDic != null) 
            {
                m_PosDic.Clear();
            }
            else 
            {
                m_PosDic = new Dictionary<ScenePositionType, Transform[]>();
            }
            IStandPlayerPosition[] sceneStands = sceneBehaviour.StandPlayerPosition;
            if (sceneStands != null) 
            { 
                IStandPlayerPosition stand = null;
                for (int i = 0; i < sceneStands.Length; i++)
                {
                    stand = sceneStands[i];
                    if (stand != null)
                    {
                        m_PosDic.Add((ScenePositionType)i, stand.PlayerPosition);
                    }
                    else Debug.LogError("stand can not be null");
                }
            }
            else Debug.LogError("stands can not be null");
        }
        else Debug.LogError("CommonLogicData.CurrentSceneBehaviour can not be null");
    }
}
