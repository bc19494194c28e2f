/*
 * Runs a player's personal board: a small always-visible strip and a larger board. The strip shows
 * name, level, experience bar, buff icon and red-dot tips, and a 3D face preview is drawn through
 * a camera. SetBelongUI must run once to attach the owning window. Until then OnEnable and
 * OnDisable only track m_InEnable. Once attached, OnEnable registers Messenger listeners and fills
 * the strip from CommonLogicData.MainPlayer, and OnDisable and the window's hide handler remove
 * them again. Server messages registered in Start refresh the strip, and they reach m_BoardControl
 * only while the big board is open. New-player guide state decides where the guide arrow docks.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Player;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Mail;
using PrideLor.Client.Logic.Quest;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Logic.CatTreasure;
using PrideLor.Client.Logic.Activity;

public class PersonalBoard_MainControl : NetMonoBehaviour
{
    [SerializeField] 
    private PersonalBoard_BoardControl m_BoardControl;
    [SerializeField] 
    private PersonalBoard_ShowControl m_ShowControl;
    [SerializeField]
    private PersonalBoard_ChangeName m_ChangeName;
    [SerializeField] 
    private GameObject m_GoSmallBoard;
    [SerializeField] 
    private UILabel m_LabelName;
    [SerializeField] 
    private UILabel m_LabelLevel;
    [SerializeField] 
    private UISprite m_SpriteExpBar;
    /// <summary>
    /// X scale of the experience bar when experience equals the level total; SetExpBar scales
    /// linearly from zero up to this.
    /// </summary>
    [SerializeField]
    private float m_nMaxExpBarLength = 90;
    [SerializeField] 
    private UISprite m_SpriteBuffIcon;
    /// <summary>
    /// Corners of the screen area where the face preview is drawn; Update passes their current
    /// positions to the player every frame.
    /// </summary>
    [SerializeField] 
    private Transform m_TransShowRectTL;
    [SerializeField] 
    private Transform m_TransShowRectBR;
    [SerializeField] 
    private Camera m_CameraShow;
    [SerializeField] 
    private Camera m_CameraSecond;
    [SerializeField] 
    private GameObject m_GoMsgTips;
    [SerializeField] 
    private GameObject m_GoMailTips;
    [SerializeField] 
    private GameObject m_GoQuestTips;
    [SerializeField]
    private GameObject m_ActivityTips;
    [SerializeField] 
    private GameObject m_MedalTips;
    /// <summary>
    /// Arrow docks chosen by ShowNewGuideArrow; each TL/BR pair bounds the target area passed along
    /// when the guide is blocking.
    /// </summary>
    [SerializeField] 
    private Transform m_TransGuideBoardDock;
    [SerializeField] 
    private Transform m_TransGuideQuestDock;
    [SerializeField] 
    private Transform m_TransGuideBagDock;
    [SerializeField] 
    private Transform m_TransGuideBoardTL;
    [SerializeField] 
    private Transform m_TransGuideBoardBR;
    [SerializeField] 
    private Transform m_TransGuideQuestTL;
    [SerializeField] 
    private Transform m_TransGuideQuestBR;
    [SerializeField] 
    private Transform m_TransGuideBagTL;
    [SerializeField] 
    private Transform m_TransGuideBagBR;    
    [SerializeField] 
    private UIImageButton m_BtnShowBoard;       
    [SerializeField] 
    private UIImageButton m_BtnHideBoard;
	
    /// <summary>
    /// Main player cached by OnEnable, and only when CommonLogicData.MainPlayer is non-null, so
    /// every user checks it for null.
    /// </summary>
    private PlayerBase m_Player;          
    /// <summary>
    /// True only when the owning window is ui_world; ShowFace does nothing while it is false.
    /// </summary>
    private bool m_bNeedShowFace;
    /// <summary>
    /// True while the big board is open. ShowBigBoard sets it; HideBigBoard and OnDisable clear it.
    /// Almost every network handler forwards to m_BoardControl only while it is true.
    /// </summary>
    private bool m_bAlreadyShowInfo;
    /// <summary>
    /// Set by SetBelongUI; until then OnEnable and OnDisable skip all work, because m_UiBelongTo
    /// would still be null.
    /// </summary>
    private bool m_Init = false;
    private UIWnd m_UiBelongTo = null;
    /// <summary>
    /// Mirrors whether the component is enabled, so OnHideUI can tell whether OnDisable has already
    /// run.
    /// </summary>
    private bool m_InEnable;	
	
	/// <summary>
	/// Makes SetBelongUI take effect only on its first call.
	/// </summary>
	private bool m_HasInit = false;

    public void SetCamera(bool active)
    {
        m_CameraShow.enabled = active;
        m_CameraSecond.enabled = active;
    }
    /// <summary>
    /// Sets m_Init before calling OnEnable by hand, so listeners, labels and tips get set up even
    /// if Unity's own OnEnable already ran and skipped that work.
    /// </summary>
    public void SetBelongUI(UIWnd uiWnd)
    {
		if(!m_HasInit)
		{
	        m_UiBelongTo = uiWnd;
	        m_UiBelongTo.AddHideWndHanlder(OnHideUI);
	        m_Init = true;
	        m_BoardControl.ClearBoard();
			
			OnEnable();
			
			m_HasInit = true;
		}
    }
    /// <summary>
    /// Reads the owning window, so SetBelongUI must have been called first or this throws.
    /// </summary>
    public UIFlag BelongUIID
    {
        get
        {
            return m_UiBelongTo.UIID;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        m_InEnable = true;

        // Before SetBelongUI nothing below runs, because it needs m_UiBelongTo.
        if (m_Init)
        {
            Messenger.AddListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
            Messenger.AddListener("NewGuide_FresherRewardClose", ShowNewGuideArrow);
            Messenger.AddListener("QuestUpdateTips", SetQuestTips);
            Messenger.AddListener("UpdateNewMailCount", SetMailTips);
            Messenger.AddListener("Medal_UpdateMedalTips", SetMedalTips);
            Messenger<uint>.AddListener("PHOTOIPLOAD_SHOW_PHOTO", RefreshPlayerPhoto);
            ShowNewGuideArrow();

            m_ChangeName.gameObject.SetActive(false);
            
            m_BtnHideBoard.isEnabled = true;
            m_BtnShowBoard.isEnabled = true;

            // If there is no main player or no role attributes yet, the strip keeps whatever it
            // showed before.
            PlayerBase player = CommonLogicData.MainPlayer;
            if (player != null)
            {
                m_Player = player;
                if (m_Player.RoleAttr != null)
                {
                    m_LabelName.text = m_Player.RoleAttr.RoleName;
                    UpdateVipNameColor();

                    // Bar length is Exp over the total for the current level. For example, Exp 450
                    // with a total of 900 and the default maximum of 90 gives a scale of 45.
                    m_LabelLevel.text = "Lv " + m_Player.RoleAttr.Level.ToString();
                    float TotalExp = m_Player.RoleAttr.GetTotalExpByLev(m_Player.RoleAttr.Level);
                    SetExpBar((float)m_Player.RoleAttr.Exp, TotalExp);
                    SetBuffIcon();

                    // Only the world window shows the face preview; the strip's x position is also
                    // shifted, to 92 there and 12 elsewhere.
                    if (m_UiBelongTo.UIID == UIFlag.ui_world)
                    {                    
                        m_GoSmallBoard.transform.localPosition = new Vector3(92, -50, 0);
                        m_bNeedShowFace = true;
                        ShowFace();
                    }
                    else
                    {
                        m_GoSmallBoard.transform.localPosition = new Vector3(12, -50, 0);
                        m_bNeedShowFace = false;
                    }

                    // Each setter refreshes its own dot and then recomputes the combined message
                    // dot.
                    SetQuestTips();
                    SetMailTips();
                    SetMedalTips();
                    SetActivityTips();
                }
            }
        }
    }
    /// <summary>
    /// Resets m_bAlreadyShowInfo, so the next ShowBigBoard runs InitBoard again, and tears down the
    /// face camera, the arrow and the listeners set up in OnEnable.
    /// </summary>
    protected override void OnDisable()
    {
        base.OnDisable();
        m_InEnable = false;

        if (m_Init)
        {
            m_BoardControl.ClearBoard();
            m_BoardControl.ClearTexture();
            m_bAlreadyShowInfo = false;

			if(m_Player!=null)
			{
                m_Player.DestroyUIFaceCamera();
			}

            HideNewGuideArrow();
            RemoveListenenr();
        }
    }

    /// <summary>
    /// Each removal must match an AddListener in OnEnable with the same name and handler, or that
    /// handler keeps firing. Both OnDisable and OnHideUI call this.
    /// </summary>
    void RemoveListenenr()
    {
        Messenger.RemoveListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
        Messenger.RemoveListener("NewGuide_FresherRewardClose", ShowNewGuideArrow);
        Messenger.RemoveListener("QuestUpdateTips", SetQuestTips);
        Messenger.RemoveListener("UpdateNewMailCount", SetMailTips);
        Messenger.RemoveListener("Medal_UpdateMedalTips", SetMedalTips);
        Messenger<uint>.RemoveListener("PHOTOIPLOAD_SHOW_PHOTO", RefreshPlayerPhoto);
    }

    /// <summary>
    /// Only the first call after a hide runs InitBoard and tells the owning window "OnBoardToShow";
    /// later calls only hide the face and the arrow. DontRequireReceiver means a window without
    /// that method raises no error.
    /// </summary>
    public void ShowBigBoard()
    {
        if (!m_bAlreadyShowInfo)
        {
            m_BoardControl.InitBoard();
            m_UiBelongTo.SendMessage("OnBoardToShow", null, SendMessageOptions.DontRequireReceiver);
        }
        m_bAlreadyShowInfo = true;
        HideFace();
        HideNewGuideArrow();
    }
    /// <summary>
    /// Clearing the flag stops network handlers from forwarding to m_BoardControl.
    /// </summary>
    public void HideBigBoard()
    {
        m_bAlreadyShowInfo = false;
        ShowBody(false);
        HideNewGuideArrow();
    }
    /// <summary>
    /// Unlike the other overload, this one leaves the guide arrow alone and opens another window,
    /// passing the owning window's UIID to UIMgr.
    /// </summary>
    public void HideBigBoard(UIFlag toShow)
    {
        m_bAlreadyShowInfo = false;
        ShowBody(false);
        UIMgr.ShowUISync(toShow, m_UiBelongTo.UIID, null, m_UiBelongTo.UIID);
    }
    public void OpenOtherUI(UIFlag toShow)
    {
        UIMgr.ShowUISync(toShow);
    }

    /// <summary>
    /// Zeroes the stored count, then recomputes the mail dot and the combined dot from MailData.
    /// </summary>
    public void HideMailTips()
    {
        MailData.UpdateNewMailCount(0);
        SetMailTips();
    }
    public void HideQuestTips()
    {
        QuestData.UpdateNewQuestCount(0);
        SetQuestTips();
    }
    public void HideMedalTips()
    {
        MedalData.IsShowTips = false;
        SetMedalTips();
    }
    public void HideActivityTips()
    {
        AllActivityData.m_IsShowTips = false;
        SetActivityTips();
    }

    public void OnShowItemBag()
    {
        // Guarded because this can be reached before SetBelongUI attaches a window.
        if(m_UiBelongTo != null)
        {
            m_UiBelongTo.SendMessage("OnShowItemBag", null, SendMessageOptions.DontRequireReceiver);
        }
    }

    // ------------------------------------------ Private --------------------------------------------------

    void Start()
    {
        // Several message types share a handler. All three ways of leaving a dance group go to
        // OnRemoveDanceGroup, separation and divorce both go to NotifyBeSeparated, and both group
        // base-info and name updates go to UpdateDanceGroupInfo.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoleNameResultNew, OnChangeName);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeSignatureRes, OnChangeSignature);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateVIPInfo, OnUpdateVIPInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshLevel, OnRefreshLevel);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshExp, OnRefreshExp);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AddGeneNew, OnAddGene);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DelGeneNew, OnDelGene);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshTransformID, OnRefreshTransformID);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupInfo, ShowDanceGroupInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateDanceGroupBaseInfo, UpdateDanceGroupInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateDanceGroupNameNew, UpdateDanceGroupInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateDanceGroupProfile, UpdateDanceGroupProfile);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ExitDanceGroupResult, OnRemoveDanceGroup);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_KickedOutDanceGroup, OnRemoveDanceGroup);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupRemoved, OnRemoveDanceGroup);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCoupleReply, OnGetCoupleReply);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyBeSeparated, NotifyBeSeparated);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyDivorced, NotifyBeSeparated);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UNREADMAIL, OnUpdateMailCount);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateExtraExpActivityState, OnUpdateExtraExpInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeConstellationRes, OnChangeConstellation);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshCollectCount, OnRefreshColliect);

        //宝石
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshBrilliant, OnRefreshBrilliant);
    }
    void Update()
    {
        if (m_Player != null)
        {
            // Passes the rectangle corners every frame, so the preview follows any layout
            // movement.
            m_Player.UpdateUIFaceCamera(m_TransShowRectTL.position, m_TransShowRectBR.position, m_CameraShow);
        }
    }
    void OnHideUI()
    {
        ShowBody(false);
        // Listeners are removed here only when initialized and the component is currently not
        // enabled.
        if (m_Init && !m_InEnable)
        {
            RemoveListenenr();
        }
    }

    void ShowFace()
    {
        // Both conditions are needed, so the face appears only in the world window and only once a
        // player is cached.
        if (m_Player != null && m_bNeedShowFace)
        {
            m_Player.CreateUIFaceCamera(m_TransShowRectTL.position, m_TransShowRectBR.position, m_CameraShow);            
        }
    }
    void HideFace()
    {        
        if (m_Player != null)
        {
            m_Player.DestroyUIFaceCamera();
        }
    }


    void ShowBody(bool show)
    {
        if (m_ShowControl != null)
        {
            m_ShowControl.ShowPlayer(show);
        }
    }
    /// <summary>
    /// Shows the body, re-places the guide arrow, refreshes the board's content and turns both
    /// toggle buttons back on.
    /// </summary>
    void FinishShowBoard()
    {
        ShowBody(true);
        ShowNewGuideArrow();

        m_BoardControl.RefreshBoard();

        m_BtnHideBoard.isEnabled = true;
        m_BtnShowBoard.isEnabled = true;
    }
    void FinishHideBoard()
    {
        ShowFace();
        ShowBody(false);

        bool isNeedShow = true;
        // The arrow stays hidden when a guide quest is set, the quest window is open, and that
        // quest is claimable or active. Any other case, including an unknown quest ID, shows it.
        if (NewGuideData.m_GuideQuestID != 0 && UIMgr.IsUIShowing(UIFlag.ui_quest))
        {
            PrideLor.Client.Data.Quest.QuestItem item = QuestData.GetQuestByID(NewGuideData.m_GuideQuestID);
            if (item != null)
            {
                if (item.m_nState == (byte)PrideLor.Client.Data.Quest.QuestState.QuestState_Claimable ||
                    item.m_nState == (byte)PrideLor.Client.Data.Quest.QuestState.QuestState_Active)
                {
                    isNeedShow = false;
                }
            }
        }

        if (isNeedShow)
        {
            ShowNewGuideArrow();
        }

        m_BtnHideBoard.isEnabled = true;
        m_BtnShowBoard.isEnabled = true;

        // Tells the owning window the board has hidden; no error if the window lacks the method.
        m_UiBelongTo.SendMessage("OnBoardToHide", null, SendMessageOptions.DontRequireReceiver);
    }

    void UpdateVipNameColor()
    {
        // VIP level 0 is used whenever the VIP info is not valid.
        ushort lv = 0;

        if (VIPData.Instance.VIPInfo.m_bValid)
        {
            lv = VIPData.Instance.VIPInfo.m_nLevel;
        }
        m_LabelName.color = VIPData.GetVIPNameColor(lv, Color.white);
    }
    void SetExpBar(float exp, float totalExp)
    {
        float length = 0;
        // Zero experience hides the bar and leaves its scale untouched.
        if (exp == 0)
        {
            m_SpriteExpBar.gameObject.SetActive(false);
        }
        else
        {
            if (totalExp > 0)
            {
                m_SpriteExpBar.gameObject.SetActive(true);
                // Experience above the level total is clamped. For example, 1200 out of 1000 with
                // a maximum of 90 gives 90, not 108.
                if (exp > totalExp)
                {
                    exp = totalExp;
                }
                length = (exp / totalExp) * m_nMaxExpBarLength;
            }
            else
            {
                // A total of zero or less hides the bar, logs an error and then sets the scale to
                // length 0 below.
                m_SpriteExpBar.gameObject.SetActive(false);

                Debug.LogError("PersonalBoard set ExpBarLength error, totalExp = " + totalExp);
            }
            // Only x changes with experience; the y scale of 7 and z of 1 are fixed.
            m_SpriteExpBar.transform.localScale = new Vector3(length, 7, 1);
        }
    }

    void SetBuffIcon()
    {
        bool enable = false;
        // The icon shows if any of the player's gene keys passes IsExpGene, and the loop stops at
        // the first match. With no player or no gene data the icon is hidden.
        if (m_Player != null && m_Player.RoleGene != null)
        {
            foreach (ushort key in m_Player.RoleGene.AllGene.Keys)
            {
                if (CommonFunc.IsExpGene(key))
                {
                    enable = true;
                    break;
                }
            }
        }

        m_SpriteBuffIcon.gameObject.SetActive(enable);
    }

    void SetMedalTips()
    {
        m_MedalTips.SetActive(MedalData.IsShowTips);
        SetNewMsgTips();
    }

    void SetQuestTips()
    {
        m_GoQuestTips.SetActive(QuestData.HasUnQuestReward());
        SetNewMsgTips();
    }
    void SetMailTips()
    {
        m_GoMailTips.SetActive(MailData.HasUnReadMail());
        SetNewMsgTips();
    }
    void SetActivityTips()
    {
        // The activity dot is optional, but the combined dot below still counts the activity flag.
        if (m_ActivityTips != null)
        {
            m_ActivityTips.SetActive(AllActivityData.m_IsShowTips);
        }
        SetNewMsgTips();
    }

    void SetNewMsgTips()
    {
        // The combined dot is lit when any of the four sources has something pending.
        m_GoMsgTips.SetActive(MailData.HasUnReadMail() || QuestData.HasUnQuestReward() || MedalData.IsShowTips || AllActivityData.m_IsShowTips);
    }
    void ShowNewGuideArrow()
    {
        // In a fairy or lantern room guide, this board drops its arrow and shows nothing else.
        if (SkipNewGuide())
        {
            DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
            return;
        }

        // With m_GuideQuestState at 4 or more, any step other than None can place an arrow here.
        // Below 4, only a dialog or the GuideDress step is handled.
        if (NewGuideData.m_GuideQuestState >= 4)
        {
            if (NewGuideData.m_CurrentGuideStep != NewGuideStep.None)
            {
                PlayerBase player = CommonLogicData.MainPlayer;
                if (player != null)
                {
                    // On a dialog step with the quest window closed and no dialog shown yet, the
                    // start dialog appears only at level 14 or below, and no arrow is placed
                    // either way. If a dialog was already shown, control falls through to placing
                    // the arrow.
                    if (NeedShowDialog() && !UIMgr.IsUIShowing(UIFlag.ui_quest))
                    {
                        if (!NewGuideData.m_HasShowDialog)
                        {
                            bool level = player.RoleAttr.Level <= 14;
                            if (level)
                            {
                                NewGuideData.ShowQuestStartDialog();
                            }
                            return;
                        }
                    }
                    else
                    {
                        if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideGetWelfare)
                        {
                            // The end dialog is tried only once, because the flag is cleared
                            // first. It appears only at level 14 or below and not on first entry
                            // to the world, and no arrow is placed.
                            if (!NewGuideData.m_HasShowDialog && NewGuideData.m_NeedShowEndDialog)
                            {
                                NewGuideData.m_NeedShowEndDialog = false;

                                if (player.RoleAttr.Level <= 14 && !MainLogic.FirstEnterWorld)
                                {
                                    NewGuideData.ShowQuestEndDialog();
                                }
                                return;
                            }
                        }
                        else if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideNewFunction)
                        {
                            // While the cat treasure guide is still pending, no arrow is placed
                            // for the new-function step.
                            if (CatTreasureData.m_NeedShowGuide)
                            {
                                return;
                            }
                        }
                    }
                }
                else
                {
                    // A missing player is only logged; the arrow below is still attached.
                    Debug.LogError("PersonalBoard_Control ShowNewGuideArrow, NewPlayer can not be null.");                    
                }

                // With the big board open, the arrow points top-to-bottom at the quest dock; with
                // it closed, it points right-to-left at the board dock.
                Transform guideDock = m_bAlreadyShowInfo ? m_TransGuideQuestDock : m_TransGuideBoardDock;
                GuideArrowDir guideDir = m_bAlreadyShowInfo ? GuideArrowDir.T2B : GuideArrowDir.R2L;

                // A blocking guide also gets the show camera and the target's TL/BR corners; a
                // non-blocking guide gets only the dock and direction.
                if (NewGuideData.m_GuideBlocking)
                {
                    if (m_bAlreadyShowInfo)
                    {
                        DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(guideDock, guideDir, m_CameraShow, m_TransGuideQuestTL, m_TransGuideQuestBR);
                        return;
                    }
                    else
                    {
                        DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(guideDock, guideDir, m_CameraShow, m_TransGuideBoardTL, m_TransGuideBoardBR);
                        return;
                    }                    
                }
                else
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(guideDock, guideDir);
                }
            }
        }
        else
        {
            // Unlike the branch above, this one also requires no dialog shown yet and no first
            // entry to the world. It returns whether or not a dialog appears, and also when no
            // player exists.
            if (NeedShowDialog() && !UIMgr.IsUIShowing(UIFlag.ui_quest) && !NewGuideData.m_HasShowDialog)
            {
                PlayerBase player = CommonLogicData.MainPlayer;
                if (player != null)
                {
                    bool level = player.RoleAttr.Level <= 14 && !MainLogic.FirstEnterWorld;
                    if (level)
                    {
                        NewGuideData.ShowQuestStartDialog();
                    }
                }
                else
                {
                    Debug.LogError("PersonalBoard_Control ShowNewGuideArrow, NewPlayer can not be null.");
                }                
                return;
            }
            
            // Below state 4, only the dress step places an arrow, aimed at the bag dock when the
            // board is open.
            if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideDress)
            {
                Transform guideDock = m_bAlreadyShowInfo ? m_TransGuideBagDock : m_TransGuideBoardDock;
                GuideArrowDir guideDir = m_bAlreadyShowInfo ? GuideArrowDir.T2B : GuideArrowDir.R2L;

                if (NewGuideData.m_GuideBlocking)
                {

                    if (m_bAlreadyShowInfo)
                    {
                        DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(guideDock, guideDir, m_CameraShow, m_TransGuideBagTL, m_TransGuideBagBR);
                        return;
                    }
                    else
                    {
                        DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(guideDock, guideDir, m_CameraShow, m_TransGuideBoardTL, m_TransGuideBoardBR);
                        return;
                    }
                }
                else
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(guideDock, guideDir);
                }
            }
        }
    }
    bool SkipNewGuide()
    {
        return (IsFairyGuide() || IsLanternGuide());
    }
    /// <summary>
    /// Applies only inside the room window, and only when the room is a fairy room running its
    /// guide.
    /// </summary>
    bool IsFairyGuide()
    {
        bool show = false;
        if (m_UiBelongTo != null && m_UiBelongTo.UIID == UIFlag.ui_room)
        {
            show = RoomData.RoomType == CreateRoomType.Fairy && DanceGroupFairyData.IsFairyRoomGuide();
        }
        return show;
    }
    /// <summary>
    /// In the lobby window it applies only when the lobby controller is in the lantern lobby type;
    /// in the room window, only when the room is a lantern room running its guide.
    /// </summary>
    bool IsLanternGuide()
    {
        bool show = false;
        if (m_UiBelongTo != null)
        {
            if (m_UiBelongTo.UIID == UIFlag.ui_lobby)
            {
                LobbyUI_Ctrl lobbyCtrl = m_UiBelongTo as LobbyUI_Ctrl;
                if (lobbyCtrl != null && lobbyCtrl.CurLobbyType == LobbyRoomType.LanternRoom)
                {
                    show = LanternData.IsLanternGuiding();
                }
            }
            else if (m_UiBelongTo.UIID == UIFlag.ui_room)
            {
                show = RoomData.RoomType == CreateRoomType.Lantern && LanternData.IsLanternRoomGuide();
            }
        }
        return show;
    }
    bool HasUnReceivedFresherReward()
    {
        bool show = false;
        // True only when the reward state for m_CurrentDay is UnReceived.
        FresherRewardState state = AllActivityData.m_FresherRewardDataInfo.GetStateById(AllActivityData.m_FresherRewardDataInfo.m_CurrentDay);
        if (state == FresherRewardState.UnReceived)
        {
            show = true;
        }
        return show;
    }
    void HideNewGuideArrow()
    {
        // Removes the arrow under the same step conditions that let ShowNewGuideArrow place it:
        // any step but None at state 4 or more, and only GuideDress below.
        if (NewGuideData.m_GuideQuestState >= 4)
        {
            if (NewGuideData.m_CurrentGuideStep != NewGuideStep.None)
            {
                DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
            }
        }
        else
        {
            if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideDress)
            {
                DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
                return;
            }
        }
    }
    bool NeedShowDialog()
    {
        // These three steps are the ones that raise start dialogs in ShowNewGuideArrow instead of
        // going straight to an arrow.
        if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideWelcome ||
            NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideDress ||
            NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideGoodBye)
        {
            return true;
        }
        return false;
    }
    void RefreshPlayerPhoto(uint roleID)
    {
        // Refreshes only when the new photo belongs to the cached player and the big board is
        // open.
        if (m_Player != null && m_Player.RoleAttr != null)
        {
            if (m_Player.RoleAttr.RoleID == roleID)
            {
                if (m_bAlreadyShowInfo)
                {
                    m_BoardControl.RefreshPhoto();
                }
            }
        }
    }
    // ------------------------------------------ NetMsg ---------------------------------------------------
    void OnChangeName(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeRoleName m = msg as GameMsg_S2C_ChangeRoleName;
        // Results for other roles are ignored. A result code not listed below leaves tips empty,
        // so no box appears.
        if (m != null && CommonLogicData.IsMainPlayer(m.m_nRoleId))
        {
            string tips = string.Empty;
            if (m.m_nRes == (int)ChangeRoleNameResault.Success)
            {
                // On success the rename panel closes, and the label takes the name sent by the
                // server, recoloured for VIP.
                m_ChangeName.gameObject.SetActive(false);

                m_LabelName.text = m.m_str;
                UpdateVipNameColor();
                if (m_bAlreadyShowInfo)
                {
                    m_BoardControl.RefreshName();
                }
                tips = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("World_ChangeNameSuc");
            }
            else if (m.m_nRes == (int)ChangeRoleNameResault.NameWrong)
            {
                    tips = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("World_ChangeNameError_1");                
            }
            else if (m.m_nRes == (int)ChangeRoleNameResault.NameRepeat)
            {
                tips = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("World_ChangeNameError_2");                
            }
            else if (m.m_nRes == (int)ChangeRoleNameResault.HaveNoChance)//机会用完
            {
               tips = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("World_ChangeNameError_3");                
            }

            if (!string.IsNullOrEmpty(tips))
            {
                TipsBoxMgr.ShowOKTipsBox(tips);
            }
        }
    }
    void OnChangeSignature(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeSignature m = msg as GameMsg_S2C_ChangeSignature;
        if (m != null)
        {
            string tips = string.Empty;
            // A result of 0 means success. The board's signature is refreshed on both success and
            // failure; only the tip differs.
            if (m.m_nRes == 0)
            {
                if (m_bAlreadyShowInfo)
                {
                    m_BoardControl.RefreshSignature();
                }
                tips = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("World_ChangeSignatureSuc");
            }
            else
            {
                if (m_bAlreadyShowInfo)
                {
                    m_BoardControl.RefreshSignature();
                }
                tips = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("World_ChangeSignatureError");
            }

            if (!string.IsNullOrEmpty(tips))
            {
                TipsBoxMgr.ShowOKTipsBox(tips);
            }
        }
    }
    void OnUpdateVIPInfo(GameMsgBase msg)
    {
        // VIP changes only affect the name colour, so the open board refreshes just its name.
        UpdateVipNameColor();
        if (m_bAlreadyShowInfo)
        {
            m_BoardControl.RefreshName();
        }
    }
    void OnRefreshLevel(GameMsgBase msg)
    {
        // Level and experience are read from the player's attributes, not from the message.
        if (m_Player != null && m_Player.RoleAttr != null)
        {
            m_LabelLevel.text = "Lv " + m_Player.RoleAttr.Level.ToString();
            float TotalExp = m_Player.RoleAttr.GetTotalExpByLev(m_Player.RoleAttr.Level);
            SetExpBar((float)m_Player.RoleAttr.Exp, TotalExp);
        }
        if (m_bAlreadyShowInfo)
        {
            m_BoardControl.RefreshLevel();
        }
    }
	void OnRefreshColliect(GameMsgBase msg)
	{
		// Both collect and brilliant updates are dropped while the big board is closed.
		if (m_bAlreadyShowInfo)
        {
            m_BoardControl.RefreshColliect();
        }
	}
	void OnRefreshBrilliant(GameMsgBase msg)
	{
		if (m_bAlreadyShowInfo)
        {
            m_BoardControl.RefreshBrilliant();
        }
	}
    void OnRefreshExp(GameMsgBase msg)
    {
        // Redraws only the bar; the level label is left for OnRefreshLevel.
        if (m_Player != null && m_Player.RoleAttr != null)
        {
            float TotalExp = m_Player.RoleAttr.GetTotalExpByLev(m_Player.RoleAttr.Level);
            SetExpBar((float)m_Player.RoleAttr.Exp, TotalExp);
        }
        if (m_bAlreadyShowInfo)
        {
            m_BoardControl.RefreshLevel();
        }
    }
    void OnAddGene(GameMsgBase msg)
    {
        // Gene, transform and extra-experience changes all recompute the buff icon, even with the
        // board closed.
        SetBuffIcon();
        if (m_bAlreadyShowInfo)
        {
            m_BoardControl.RefreshGene();
        }
    }
    void OnDelGene(GameMsgBase msg)
    {
        SetBuffIcon();
        if (m_bAlreadyShowInfo)
        {
            m_BoardControl.RefreshGene();
        }
    }
    void OnRefreshTransformID(GameMsgBase Msg)
    {
        SetBuffIcon();
        if (m_bAlreadyShowInfo)
        {
            m_BoardControl.RefreshGene();
        }
    }
    void ShowDanceGroupInfo(GameMsgBase msg)
    {
        GameMsg_S2C_DanceGroupInfo m = msg as GameMsg_S2C_DanceGroupInfo;
        // Only requests made from this board, click place PersonalBoard, are handled, and only
        // while it is open. Group data must have finished loading first, otherwise a tip is shown.
        if (m != null && m_bAlreadyShowInfo && m.m_ClickPlace == (ushort)EnumDanceGroupIconClickPlace.PersonalBoard)
        {
            // A value above zero is taken as the player's group data having finished loading.
            if (MyDanceGroupData.LoadOverMyDanceInfo > 0)
            {
                m_BoardControl.ShowDanceGroupInfo();
            }
            else
            {
                string tips = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("MyDanceGroupInFo_UnFinished");
                TipsBoxMgr.ShowOKTipsBox(tips);

            }
        }
    }
    void UpdateDanceGroupInfo(GameMsgBase msg)
    {
        if (m_bAlreadyShowInfo)
        {
            m_BoardControl.RefreshDanceGroupInfo();
        }
    }
    void UpdateDanceGroupProfile(GameMsgBase msg)
    {
        if (m_bAlreadyShowInfo)
        {
            m_BoardControl.RefreshDanceGroupProfile();
        }
    }
    void OnQuitDanceGroup(GameMsgBase msg)
    {
        // Direct cast, so anything other than an exit-result message throws. The group section is
        // hidden only when the exit succeeded and the board is open.
        GameMsg_S2C_ExitDanceGroupResult m = (GameMsg_S2C_ExitDanceGroupResult)msg;
        if (m_bAlreadyShowInfo && m.m_nResult == (byte)eExitDanceGroupRes.Succ)
        {
            m_BoardControl.HideDanceGroupInfo();
        }
    }
    void OnRemoveDanceGroup(GameMsgBase msg)
    {
        // Hides the group section for any of its three messages without reading the result.
        if (m_bAlreadyShowInfo)
        {
            m_BoardControl.HideDanceGroupInfo();
        }
    }

    void OnGetCoupleReply(GameMsgBase msg)
    {
        // The body's visibility follows whether the big board is open before the wedding info is
        // shown.
        ShowBody(m_bAlreadyShowInfo);
        if (m_bAlreadyShowInfo)
        {
            m_BoardControl.ShowWeddingInfo();
        }
    }

    void NotifyBeSeparated(GameMsgBase msg)
    {
        if (m_bAlreadyShowInfo)
        {
            // After hiding the wedding info, the board is rebuilt.
            m_BoardControl.HideWeddingInfo();
            m_BoardControl.ReCreateBoard();
        }
    }

    void OnUpdateMailCount(GameMsgBase msg)
    {
        // Recomputes from MailData rather than reading the message.
        SetMailTips();
    }

    void OnUpdateExtraExpInfo(GameMsgBase msg)
    {
        SetBuffIcon();
        if (m_bAlreadyShowInfo)
        {
            m_BoardControl.RefreshGene();
        }
    }

    void OnChangeConstellation(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeConstellationRes data = msg as GameMsg_S2C_ChangeConstellationRes;
        if (data != null)
        {            
            // Failed changes leave the board as it is and show no tip.
            if (data.m_nRes == (byte)GameMsg_S2C_ChangeConstellationRes.ChangeConstellationResault.Success)
            {
                if (m_bAlreadyShowInfo)
                {
                    m_BoardControl.RefreshConstellation();
                }
            }            
        }
    }
}
