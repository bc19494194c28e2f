/*
 * Shows the local player's avatar, and a partner's avatar when one exists, in a UI panel that
 * switches between a full-body view and a two-face close-up. ShowPlayer(true) reserves a model
 * position. It then either asks the server for the partner's info, with the reply arriving in
 * OnGetPersonInfoResult, or starts ShowPlayers directly with an empty PersonInfo. ShowPlayers
 * builds the avatars and preloads their animations, and it opens the body camera unless a view was
 * already requested. ShowAllBody and ShowFaceOnly start RevertPlayer or TakeOffPlayer, which wait
 * for m_bCreating to clear before swapping cameras. m_bCreating and m_eShowType together decide
 * which loading sprites ShowLoading displays.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Network.Couple;
using PrideLor.Client.Network.Wedding;
using PrideLor.Client.Logic.ObjectPosition;

public class PersonalBoard_ShowControl : NetMonoBehaviour
{
    /// <summary>
    /// Corners of the screen rectangle passed to CreateUIRoleCamera for the full-body view.
    /// </summary>
    [SerializeField]
    private Transform m_TransPlayerTL;
    [SerializeField]
    private Transform m_TransPlayerBR;
    [SerializeField]
    private PlayerScrutinizeControl m_ScrutinizeControlPlayer;

    /// <summary>
    /// Corners of the left face-camera rectangle; a male main player uses the right rectangle and a
    /// female one uses the left.
    /// </summary>
    [SerializeField]
    private Transform m_TransLeftTL;
    [SerializeField]
    private Transform m_TransLeftBR;

    [SerializeField]
    private Transform m_TransRightTL;
    [SerializeField]
    private Transform m_TransRightBR;

    [SerializeField]
    private Camera m_Camera;
    /// <summary>
    /// The single centre loading sprite is used while creating in None or Body mode; the left and
    /// right sprites are used in Face mode.
    /// </summary>
    [SerializeField]
    private UISprite m_SpriteLoading;
    [SerializeField]
    private UISprite m_SpriteLoading_L;
    [SerializeField]
    private UISprite m_SpriteLoading_R;

    private enum ShowType : byte
    {
        None = 0,
        Body,
        Face,
    };

    /// <summary>
    /// None means no view has been chosen yet, and ShowPlayers then defaults to Body when it
    /// finishes.
    /// </summary>
    private ShowType m_eShowType;

    /// <summary>
    /// Set by ShowPlayer(true) and cleared by ClearData; ShowAllBody and ShowFaceOnly do nothing
    /// while it is false.
    /// </summary>
    private bool m_bInitAvatar = false;

    /// <summary>
    /// True from ShowPlayer(true) until ShowPlayers finishes; TakeOffPlayer and RevertPlayer wait
    /// on it so they never act on half-built avatars.
    /// </summary>
    private bool m_bCreating = false;
    /// <summary>
    /// Lets late server replies and pending camera work be ignored after the panel has been hidden.
    /// </summary>
    private bool m_bNeedToShow = false;
    /// <summary>
    /// True only while the body camera is active; body animations and the replay timer are gated on
    /// it.
    /// </summary>
    private bool m_bShowBody = false;

    /// <summary>
    /// Stops ShowPlayers from building a second main avatar until ClearData resets this flag.
    /// </summary>
    private bool m_bCreateMainPlayer = false;
    private PlayerBase m_MainPlayer = null;
    private PlayerBase m_CouplePlayer = null;

    private Vector3 m_VecPlayerPosition = ObjectPositionData.DefaultPositon;

    /// <summary>
    /// Countdown state read by Update; m_nInterval is reset to 2 seconds each time it is armed or
    /// fires.
    /// </summary>
    private bool m_bStartPlayBodyAni = false;
    private float m_nInterval = 2f;

    private string m_strBoyFaceAniName = "R_POSE01";
    private string m_strGirlFaceAniName = "L_POSE01";

    /// <summary>
    /// Paired by index: entry i of the player list is played together with entry i of the partner
    /// list.
    /// </summary>
    private List<string> m_ListPlayerAniName = new List<string>();
    private List<string> m_ListCoupleAniName = new List<string>();

    /// <summary>
    /// The number of indices usable in both lists, which is the smaller of the two counts; zero
    /// disables body animation.
    /// </summary>
    private int m_nPlayerAniCount = 0;

    #region Public Methods

    public void ShowPlayer(bool show)
    {
        m_bNeedToShow = show;

        if (show)
        {
            m_bInitAvatar = true;
            m_bCreating = true;
            // Resetting to None lets ShowPlayers open the body camera by default unless
            // ShowAllBody or ShowFaceOnly is called before loading ends.
            m_eShowType = ShowType.None;

            ShowLoading();

            // Reserves a spot for the models; ClearData hands it back through
            // UnRegistModelPosition.
            m_VecPlayerPosition = ObjectPositionData.RegistModelPosition();

            // With a partner, loading waits for the server reply handled in OnGetPersonInfoResult;
            // otherwise only the main avatar is built.
            if (CoupleData.m_HasCouple && CoupleData.m_MyCoupleInfo != null)
            {
                GameMsg_C2S_GetPersonInfo msg = new GameMsg_C2S_GetPersonInfo()
                {
                    m_RoleID = CoupleData.m_MyCoupleInfo.m_CoupleRoleId,
                };
                NetworkMgr.SendMsg(msg);
            }
            else
            {
                // ShowPlayers skips the partner branch when the info is null or its m_nRoleId is
                // 0.
                PersonInfo tempInfo = new PersonInfo();
                StartCoroutine("ShowPlayers", tempInfo);
            }
        }
        else
        {
            // The view-switch coroutines are stopped first; ClearData then stops ShowPlayers and
            // destroys both avatars.
            StopCoroutine("TakeOffPlayer");
            StopCoroutine("RevertPlayer");
            ClearData();
        }
    }

    public void ShowAllBody()
    {
        if (m_bInitAvatar)
        {
            m_eShowType = ShowType.Body;
            ShowLoading();

            StopCoroutine("TakeOffPlayer");
            StopCoroutine("RevertPlayer");

            // If the body view is already showing, only the loading sprite and the mode change,
            // and nothing is rebuilt.
            if (!m_bShowBody)
                StartCoroutine("RevertPlayer");
        }
    }

    public void ShowFaceOnly()
    {
        if (m_bInitAvatar)
        {
            m_eShowType = ShowType.Face;
            ShowLoading();

            StopCoroutine("RevertPlayer");
            StopCoroutine("TakeOffPlayer");
            // Unlike ShowAllBody, the face switch is always restarted, even when the face view is
            // already active.
            StartCoroutine("TakeOffPlayer");
        }
    }

    #endregion

    /// ///////////////////////////////////////////////////////

    #region Monobehavior

    void Start()
    {
        // Registers the handler for the partner-info reply requested in ShowPlayer.
        NetObserver.AddNetMsgProcessor(
           GameMsgType.MSG_S2C_GetPersonInfoResult,
           OnGetPersonInfoResult);
    }

    void Update()
    {
        if (m_bStartPlayBodyAni)
        {
            // Counts down frame time; at 60 fps it takes about 120 frames to go from 2 to below 0,
            // and then the next random paired body animation plays.
            m_nInterval -= Time.deltaTime;
            if (m_nInterval < 0)
            {
                m_nInterval = 2f;
                m_bStartPlayBodyAni = false;
                PlayCoupleBodyAnimation(true);
            }
        }
    }

    #endregion

    /// ///////////////////////////////////////////////////////

    #region 协议消息

    /// <summary>
    /// 获取另一半数据
    /// </summary>
    private void OnGetPersonInfoResult(GameMsgBase msg)
    {
        // Replies arriving after ShowPlayer(false) are dropped.
        if (m_bNeedToShow)
        {
            GameMsg_S2C_GetPersonInfoResult tempMsg = msg as GameMsg_S2C_GetPersonInfoResult;

            // Only a reply for the current partner's role id starts loading; replies about any
            // other role are ignored.
            if (tempMsg != null && tempMsg.personInfo.m_nRoleId == CoupleData.m_MyCoupleInfo.m_CoupleRoleId)
            {
                StartCoroutine("ShowPlayers", tempMsg.personInfo);
            }
        }
    }

    #endregion

    /// ///////////////////////////////////////////////////////

    #region 独身显示

    /// <summary>
    /// 展示自己
    /// </summary>
    private void CreateBodyCamera()
    {
        if (m_bNeedToShow)
        {
            if (m_MainPlayer != null)
            {
                // Renders the main avatar into the rectangle between the two player corner
                // transforms on the second UI player layer.
                m_MainPlayer.CreateUIRoleCamera(
                    m_TransPlayerTL.position,
                    m_TransPlayerBR.position,
                    m_Camera,
                    GameLayer.Player_UI_Secnod);
                m_ScrutinizeControlPlayer.TargetPlayer = m_MainPlayer;

                m_bShowBody = true;

                if (CoupleData.m_HasCouple)
                {
                    // With a partner, the face pose is stopped and a random paired body animation
                    // starts right away.
                    PlayCoupleFaceAnimation(false);
                    PlayCoupleBodyAnimation(true);
                }
            }
        }
    }
    private void DestoryBodyCamera()
    {
        if (m_MainPlayer != null)
        {
            m_MainPlayer.DestroyUIRoleCamera();
            m_ScrutinizeControlPlayer.TargetPlayer = null;
        }

        if (m_CouplePlayer != null)
        {
            // Moves the partner out to x = -15000 while the body view is torn down;
            // DestoryFaceCamera places it back at m_VecPlayerPosition.
            m_CouplePlayer.transform.position = new Vector3(-15000, 0, 0);
        }
    }

    #endregion

    /// ///////////////////////////////////////////////////////

    #region 情侣特写

    /// <summary>
    /// 创建镜头展示自己和情人的脸
    /// </summary>
    private void CreateFaceCamera()
    {
        if (m_bNeedToShow)
        {
            // The face view needs the partner avatar, so without a partner nothing changes.
            if (m_CouplePlayer != null)
            {
                m_bShowBody = false;

                if (m_MainPlayer != null)
                {
                    // GetPlayerSexType returns only Male or Female, so exactly one of the two
                    // placements below is used.
                    Sex_Type tempType = GetPlayerSexType(m_MainPlayer);

                    if (tempType == Sex_Type.Male)
                    {
                        // A male main player goes on the right with 1 and the partner on the left
                        // with -1; the final argument is true only for the main player.
                        m_MainPlayer.CreateUICoupleFaceCamera(m_TransRightTL.position, m_TransRightBR.position, m_Camera,
                            1, 
                            true);

                        m_CouplePlayer.CreateUICoupleFaceCamera(m_TransLeftTL.position, m_TransLeftBR.position, m_Camera,
                            -1,
                            false);
                    }
                    else if (tempType == Sex_Type.Female)
                    {
                        m_MainPlayer.CreateUICoupleFaceCamera(m_TransLeftTL.position, m_TransLeftBR.position, m_Camera,
                            -1, 
                            true);

                        m_CouplePlayer.CreateUICoupleFaceCamera(m_TransRightTL.position, m_TransRightBR.position, m_Camera,
                            1,
                            false);
                    }
                }

                // Clearing m_bShowBody above also means a pending Update timer will no longer
                // start a body animation.
                PlayCoupleBodyAnimation(false);
                PlayCoupleFaceAnimation(true);
            }
        }
    }
    private void DestoryFaceCamera()
    {
        if (m_MainPlayer != null)
        {
            m_MainPlayer.DestroyUICoupleFaceCamera();
        }

        if (m_CouplePlayer != null)
        {
            m_CouplePlayer.DestroyUICoupleFaceCamera();
            m_CouplePlayer.transform.position = m_VecPlayerPosition;
        }
    }

    #endregion

    #region Inner Methods

    /// <summary>
    /// 清理现场
    /// </summary>
    private void ClearData()
    {
        m_bShowBody = false;
        m_bInitAvatar = false;
        m_bCreating = false;
        m_eShowType = ShowType.None;

        // With m_bCreating now false, this hides all three loading sprites.
        ShowLoading();

        StopCoroutine("ShowPlayers");

        m_nInterval = 2f;
        m_bStartPlayBodyAni = false;
        ClearAnimation();

        // The position is unregistered, and the value returned by UnRegistModelPosition is stored
        // for the next use.
        m_VecPlayerPosition = ObjectPositionData.UnRegistModelPosition(m_VecPlayerPosition);

        if (m_MainPlayer != null)
        {
            m_MainPlayer.DestroyUIRoleCamera();
            m_MainPlayer.IsToShow = false;
            // The field is cleared before the delayed destroy, and that destroy runs on
            // MainCoroutine, so stopping this component's coroutines cannot interrupt it.
            PlayerBase tempPlayer = m_MainPlayer;
            m_MainPlayer = null;

            MainCoroutine.mainCoroutine.StartCoroutine(tempPlayer.DestroyPlayerDelay(0.7f));
            m_bCreateMainPlayer = false;
        }

        if (m_CouplePlayer != null)
        {
            m_CouplePlayer.DestroyUIRoleCamera();
            m_CouplePlayer.IsToShow = false;
            PlayerBase tempPlayer = m_CouplePlayer;
            m_CouplePlayer = null;

            MainCoroutine.mainCoroutine.StartCoroutine(tempPlayer.DestroyPlayerDelay(0.7f));
        }
    }

    /// <summary>
    /// Releases every face and body animation by name. The name lists keep their contents, but the
    /// count is reset to zero so PlayCoupleBodyAnimation stops using them.
    /// </summary>
    private void ClearAnimation()
    {
        AnimationLoader.ReleaseSingleAnimation(m_strBoyFaceAniName);
        AnimationLoader.ReleaseSingleAnimation(m_strGirlFaceAniName);

        for (int i = 0; i < m_ListPlayerAniName.Count; i++)
        {
            AnimationLoader.ReleaseSingleAnimation(m_ListPlayerAniName[i]);
        }

        for (int i = 0; i < m_ListCoupleAniName.Count; i++)
        {
            AnimationLoader.ReleaseSingleAnimation(m_ListCoupleAniName[i]);
        }

        m_nPlayerAniCount = 0;
    }

    #endregion

    ////////////////////////////////////////////////////////////

    #region Coroutines

    /// <summary>
    /// 只显示脸
    /// </summary>
    private IEnumerator TakeOffPlayer()
    {
        // Waits until ShowPlayers has finished so both avatars and their animations exist before
        // the cameras are swapped.
        while (m_bCreating)
        {
            yield return null;
        }
        
        DestoryBodyCamera();

        // Hides the hands, shoulders, wing and hip attachments for the face close-up; RevertPlayer
        // shows them again.
        SetPlayerPartState(m_MainPlayer, false);
        SetPlayerPartState(m_CouplePlayer, false);

        CreateFaceCamera();
    }

    private void SetPlayerPartState(PlayerBase player, bool show)
    {
        if (player != null)
        {
            player.SetBodyPartState(ItemCloth_Type.ItemCloth_Type_LeftHand, show);
            player.SetBodyPartState(ItemCloth_Type.ItemCloth_Type_RightHand, show);
            player.SetBodyPartState(ItemCloth_Type.ItemCloth_Type_Shoulders, show);
            player.SetBodyPartState(ItemCloth_Type.ItemCloth_Type_Wing, show);
            player.SetBodyPartState(ItemCloth_Type.ItemCloth_Type_Hip, show);
        }
    }

    /// <summary>
    /// 全身显示
    /// </summary>
    private IEnumerator RevertPlayer()
    {
        // Waits for loading to finish, the same as TakeOffPlayer.
        while (m_bCreating)
        {
            yield return null;
        }
        
        DestoryFaceCamera();

        SetPlayerPartState(m_MainPlayer, true);
        SetPlayerPartState(m_CouplePlayer, true);

        CreateBodyCamera();
    }

    /// <summary>
    /// 加载角色
    /// </summary>
    private IEnumerator ShowPlayers(PersonInfo coupleInfo)
    {
        //是否创建自己
        IEnumerator itor = null;


        // Each nested enumerator is advanced by hand, with one frame yielded per step, so
        // ShowPlayers finishes only after every step is complete.
        if (!m_bCreateMainPlayer)
        {
            itor = ShowMainPlayer();
            while (itor.MoveNext())
                yield return null;
            m_bCreateMainPlayer = true;
        }

        // Everything that belongs to the partner, including building it and loading both players'
        // paired and face animations, happens only when a real partner role id is present.
        if (coupleInfo != null && coupleInfo.m_nRoleId != 0)
        {
            itor = ShowCouplePlayer(coupleInfo);
            while (itor.MoveNext())
                yield return null;

            //计算是否有当前性别可播的动作
            CoupleAni coupleAni = new CoupleAni();
            // The lists are requested from each avatar's own side, using the main player's sex as
            // the reference and the opposite flag for the partner.
            Sex_Type tempSexType = GetPlayerSexType(m_MainPlayer);
            bool isBoy = tempSexType == Sex_Type.Male ? true : false;
            m_ListPlayerAniName = coupleAni.GetListCoupleAni(isBoy, isBoy, m_MainPlayer, m_CouplePlayer);
            m_ListCoupleAniName = coupleAni.GetListCoupleAni(isBoy, !isBoy, m_CouplePlayer, m_MainPlayer);

            //初始化当前能播的动作数量
            m_nPlayerAniCount = Mathf.Min(m_ListPlayerAniName.Count, m_ListCoupleAniName.Count);

            // Body animations are preloaded only when both lists have the same length.
            if (m_ListPlayerAniName.Count == m_ListCoupleAniName.Count)
            {
                itor = PrepareBodyAnimation(m_MainPlayer, m_ListPlayerAniName, isBoy);
                while (itor.MoveNext())
                    yield return null;

                //小心另外一个性别也可能是boy
                tempSexType = GetPlayerSexType(m_CouplePlayer);
                itor = PrepareBodyAnimation(m_CouplePlayer, m_ListCoupleAniName, !isBoy);
                while (itor.MoveNext())
                    yield return null;
            }
            
            itor = PrepareFaceAnimation(m_MainPlayer);
            while (itor.MoveNext())
                yield return null;

            itor = PrepareFaceAnimation(m_CouplePlayer);
            while (itor.MoveNext())
                yield return null;

        }

        // If ShowFaceOnly was called during loading, its waiting TakeOffPlayer opens the face view
        // instead once m_bCreating clears.
        if (m_eShowType == ShowType.None)
        {
            m_eShowType = ShowType.Body;
            CreateBodyCamera();
        }
        m_bCreating = false;
        ShowLoading();
    }

    /// <summary>
    /// 创建自己
    /// </summary>
    private IEnumerator ShowMainPlayer()
    {
        // Builds a separate avatar that copies the main player's current dress.
        m_MainPlayer = PlayerManager.CopyLogicDress(CommonLogicData.MainPlayer, true);

        IEnumerator itor = m_MainPlayer.CreatePhysics(false, PhysicsType.DEFAULT);
        while (itor.MoveNext())
            yield return null;

        // Removes any vehicle from the copied avatar before it is posed on the panel.
        itor = m_MainPlayer.UnloadVehicleAsync(false);
        while (itor.MoveNext())
            yield return null;

        m_MainPlayer.transform.position = m_VecPlayerPosition;
        m_MainPlayer.CurrentStyle = PlayerStyleType.World;
        // Moves the avatar onto the UI player layer so that only the panel camera renders it.
        m_MainPlayer.ChangeCurrentLayer(GameLayer.Player_UI_Secnod, GameLayer.Player);
        ResetRoleSize(m_MainPlayer);
    }

    private IEnumerator ShowCouplePlayer(PersonInfo coupleInfo)
    {
        // Builds the partner's brief attributes from the server's PersonInfo; the sex byte is
        // compared with Sex_Type.Male.
        BriefAttr tempAttr = new BriefAttr();
        tempAttr.m_strRoleName = coupleInfo.m_roleName;
        tempAttr.m_bIsBoy = coupleInfo.m_cSex == (byte)Sex_Type.Male;
        tempAttr.m_nSkinColor = coupleInfo.m_cSkin;
        tempAttr.m_nRoleID = coupleInfo.m_nRoleId;
        m_CouplePlayer = PlayerManager.CreateLogic(tempAttr, true, coupleInfo.m_ItemPacket, coupleInfo.m_GenePacket, false);

        //屏蔽网络同步
        m_CouplePlayer.IgnoreSync = true;

        IEnumerator itor = m_CouplePlayer.CreatePhysics(false, PhysicsType.DEFAULT);
        while (itor.MoveNext())
            yield return null;

        // Checked again after the yields above, since the physics creation spans several frames.
        if (m_CouplePlayer != null)
        {
            m_CouplePlayer.transform.position = m_VecPlayerPosition;
            m_CouplePlayer.CurrentStyle = PlayerStyleType.World;
            m_CouplePlayer.ChangeCurrentLayer(GameLayer.Player_UI_Secnod, GameLayer.Player);
            m_CouplePlayer.EnableLightProb(false);
            ResetRoleSize(m_CouplePlayer);
        }
    }

    private IEnumerator PrepareFaceAnimation(PlayerBase player)
    {
        if (player != null)
        {
            string tempAniName = string.Empty;
            Sex_Type tempSexType = GetPlayerSexType(player);
            // Any player not resolved as Male gets the girl pose.
            if (tempSexType == Sex_Type.Male)
            {
                tempAniName = m_strBoyFaceAniName;
            }
            else
            {
                tempAniName = m_strGirlFaceAniName;
            }

            PlayerWorldStyle tempStyle = player.RoleStyle as PlayerWorldStyle;
            if (tempStyle != null)
            {
                IEnumerator itor = tempStyle.PrepareCoupleAnimation(tempAniName);
                while (itor.MoveNext())
                    yield return null;
            }
            else
            {
                Debug.LogError("PlayerWorldStyle can not be null.");
            }
        }
    }

    private void PlayCoupleFaceAnimation(bool play)
    {
        if (m_MainPlayer != null)
        {
            PlayerWorldStyle tempStyle = m_MainPlayer.RoleStyle as PlayerWorldStyle;
            if (tempStyle != null)
            {
                tempStyle.PlayCoupleFaceAni(play);
            }
        }

        if (m_CouplePlayer != null)
        {
            PlayerWorldStyle tempStyle = m_CouplePlayer.RoleStyle as PlayerWorldStyle;
            if (tempStyle != null)
            {
                tempStyle.PlayCoupleFaceAni(play);
            }
        }
    }

    private IEnumerator PrepareBodyAnimation(PlayerBase player, List<string> listAni, bool isBoy)
    {
        if (player != null)
        {
            PlayerWorldStyle tempStyle = player.RoleStyle as PlayerWorldStyle;
            if (tempStyle != null)
            {
                // This component's gameObject is passed to PrepareCoupleAnimation together with
                // the animation names.
                IEnumerator itor = tempStyle.PrepareCoupleAnimation(isBoy, gameObject, listAni);
                while (itor.MoveNext())
                    yield return null;
            }
            else
            {
                Debug.LogError("PlayerWorldStyle can not be null.");
            }
        }
    }

    private void PlayCoupleBodyAnimation(bool play)
    {
        // Plays only when asked to, only in the body view, and only when at least one pair is
        // usable.
        if (play && m_bShowBody && m_nPlayerAniCount > 0)
        {
            // The integer Random.Range excludes its maximum, so a count of 3 gives an index of 0,
            // 1 or 2, and that index is used for both lists.
            int tempIndex = UnityEngine.Random.Range(0, m_nPlayerAniCount);
            string main_m_ListAniName = m_ListPlayerAniName[tempIndex];
            string couple_m_ListAniName = m_ListCoupleAniName[tempIndex];

            PlayAnimation(m_MainPlayer, main_m_ListAniName);
            PlayAnimation(m_CouplePlayer, couple_m_ListAniName);
        }
    }

    private void PlayAnimation(PlayerBase player, string ani)
    {
        // A missing avatar cancels any pending replay instead of playing anything.
        if (player != null)
        {
            PlayerWorldStyle tempStyle = player.RoleStyle as PlayerWorldStyle;
            if (tempStyle != null)
            {
                tempStyle.PlaySingleAnimation(ani);
            }
        }
        else
        {
            m_nInterval = 2f;
            m_bStartPlayBodyAni = false;
        }
    }

    private void ResetRoleSize(PlayerBase player)
    {
        Sex_Type tempType = GetPlayerSexType(player);
        Vector3 tempVec = Vector3.one;
        if (tempType == Sex_Type.Male)
        {
            // Players resolved as Male are drawn at 1.058 times normal size, and everyone else at
            // 1.
            tempVec = Vector3.one * 1.058f;
        }

        player.transform.localScale = tempVec;
    }

    private Sex_Type GetPlayerSexType(PlayerBase player)
    {
        // Starts from the avatar's own sex. When the couple record has a nonzero m_nSmallRoleId,
        // the role with that id counts as Female and any other role as Male, so two boys still get
        // opposite sides and poses.
        Sex_Type tempType = player.RoleAttr.IsBoy ? Sex_Type.Male : Sex_Type.Female;
        if (CoupleData.m_HasCouple)
        {
            CoupleInfo tempInfo = CoupleData.m_MyCoupleInfo;
            if (tempInfo != null && tempInfo.m_nSmallRoleId != 0)
            {
                if (tempInfo.m_nSmallRoleId == player.RoleAttr.RoleID)
                {
                    tempType = Sex_Type.Female;
                }
                else
                {
                    tempType = Sex_Type.Male;
                }
            }
        }

        return tempType;
    }

    private void PlayAinmationEvent(AnimationEvent aEvent)
    {
        // Only in the body view does the event arm Update's 2-second delay before the next random
        // paired animation.
        if (m_bShowBody)
        {
            m_nInterval = 2f;
            m_bStartPlayBodyAni = true;
        }
    }

    private void ShowLoading()
    {
        // While loading, the centre sprite shows for None or Body and the left and right sprites
        // show for Face; once loading ends, all three are hidden.
        if (m_bCreating)
        {
            if (m_eShowType == ShowType.None || m_eShowType == ShowType.Body)
            {
                if (m_SpriteLoading != null)
                {
                    m_SpriteLoading.gameObject.SetActive(true);
                }
                if (m_SpriteLoading_L != null)
                {
                    m_SpriteLoading_L.gameObject.SetActive(false);
                }
                if (m_SpriteLoading_R != null)
                {
                    m_SpriteLoading_R.gameObject.SetActive(false);
                }
            }
            else if (m_eShowType == ShowType.Face)
            {
                if (m_SpriteLoading != null)
                {
                    m_SpriteLoading.gameObject.SetActive(false);
                }
                if (m_SpriteLoading_L != null)
                {
                    m_SpriteLoading_L.gameObject.SetActive(true);
                }
                if (m_SpriteLoading_R != null)
                {
                    m_SpriteLoading_R.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            if (m_SpriteLoading != null)
            {
                m_SpriteLoading.gameObject.SetActive(false);
            }
            if (m_SpriteLoading_L != null)
            {
                m_SpriteLoading_L.gameObject.SetActive(false);
            }
            if (m_SpriteLoading_R != null)
            {
                m_SpriteLoading_R.gameObject.SetActive(false);
            }
        }
    }

    #endregion
}
