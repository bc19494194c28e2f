/*
 * Shows a wedding bless card: labels are filled from a WeddingBlessCardInfo, then both partners
 * are fetched from the server, built as player models and made to play paired couple animations.
 * OnShowWnd hands the card to Inited, which clears earlier state and starts ShowPlayers. That
 * coroutine sends two person-info requests and polls m_boyReady and m_girlReady, which
 * ShowBoyModel and ShowGirlModel set after OnGetPersonInfoResult starts them. Once both models
 * exist, the animation lists are built and prepared, and PlayAinmation plays one random pair; each
 * later PlayAinmationEvent lets Update replay a pair two seconds on. ClearData undoes all of this
 * on reinit and on hide.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Network.Wedding;

using PrideLor.Client.Network;

using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Loader;

public class WeddingBlessCard_Control : UIWnd
{
	[SerializeField]
	private UILabel m_groomName;
	[SerializeField]
	private UILabel m_brideName;
    [SerializeField]
    private UILabel m_coupleData;
    [SerializeField]
    private UILabel m_marriageData;
    [SerializeField]
    private UILabel m_blessValue;
    [SerializeField]
    private UILabel m_rankValue;
    [SerializeField]
    private UILabel m_intimacyValue;
    [SerializeField]
    private UILabel m_loveDeclaration;

	/// <summary>
	/// Card being shown; null between ClearData and Inited, and read by GetPersonSexType to decide
	/// which slot each person-info reply fills.
	/// </summary>
	private WeddingBlessCardInfo m_cardInfo;

	[SerializeField]
	private Transform m_CaptureDock;
	[SerializeField]
	private Transform m_ShowRectTL;
    [SerializeField]
	private Transform m_ShowRectBR;
	[SerializeField]
	private Camera m_ShowCamera;
    [SerializeField]
    private PlayerScrutinizeControl m_ScrutinizeControl;
    [SerializeField]
    private GameObject[] m_HiddenUI;
	private PlayerBase m_GroomPlayer;
	private PlayerBase m_BridePlayer;
    /// <summary>
    /// Both models are moved to this one point once their physics is built.
    /// </summary>
    private Vector3 m_playerPosition = new Vector3(-10000f, 0f, 0f);
    /// <summary>
    /// Set by ShowBoyModel and ShowGirlModel after each model is placed; ShowPlayers waits on both,
    /// and ClearData resets them.
    /// </summary>
    private bool m_boyReady = false;
	private bool m_girlReady = false;
    /// <summary>
    /// Countdown in seconds and its switch: PlayAinmationEvent sets interval to 2 and startWatch to
    /// true, and Update calls PlayAinmation once when the countdown falls below zero.
    /// </summary>
    private float interval = 2;
    private bool startWatch = false;

    /// <summary>
    /// Animation names per partner, index-aligned: entry i of the groom list plays with entry i of
    /// the bride list. ClearData releases every name through AnimationLoader before nulling both
    /// lists.
    /// </summary>
    private List<string> m_boyAniList;
    private List<string> m_girlAniList;

	public override UIFlag UIID
	{
		get
		{
            return UIFlag.ui_weddingblesscard;
		}
	}

    /// <summary>
    /// Counts the replay delay down by frame time; at 60 frames per second the 2-second countdown
    /// goes negative after about 120 frames, then resets to 2 and disarms itself, so one event
    /// gives one replay.
    /// </summary>
    void Update()
    {
        if (startWatch)
        {
            interval -= Time.deltaTime;
            if (interval < 0)
            {
                interval = 2f;
                startWatch = false;
                PlayAinmation();
            }
        }
        
    }

	public override void OnShowWnd(WndData wndData)
	{
        // Only a WeddingBlessCardInfo in ExData starts loading; any other ExData marks the window
        // ready at once, while missing data only logs an error and leaves ReadyShow untouched.
        if (wndData != null && wndData.ExData != null)
		{
			WeddingBlessCardInfo cardInfo = wndData.ExData as WeddingBlessCardInfo;
			if (cardInfo != null)
			{
				Inited(cardInfo);
			}
			else
			{
				ReadyShow = true;
			}
		}
		else
		{
            Debug.LogError("Init UI_WeddingBlessCard fail");
		}
	}

    public override void OnHideWnd()
    {
        // Photo capture is detached and the three loading coroutines are stopped before ClearData,
        // so no coroutine keeps using a player that ClearData destroys.
        PhotoCaptureControl.DettachPhotoCapture();
        StopCoroutine("ShowBoyModel");
        StopCoroutine("ShowGirlModel");
        StopCoroutine("ShowPlayers");
        ClearData();
        base.OnHideWnd();
    }
    private void Start()
    {
        // The person-info handler is registered once, when the object starts, not on each show.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetPersonInfoResult, OnGetPersonInfoResult);
    }

    private void Inited(WeddingBlessCardInfo cardInfo)
    {
        // Reopening with a new card stops the previous card's coroutines and releases its models
        // first. Stopping by name works because every coroutine here is started with its string
        // name.
        StopCoroutine("ShowBoyModel");
        StopCoroutine("ShowGirlModel");
        StopCoroutine("ShowPlayers");
        ClearData();

        m_cardInfo = cardInfo;
        m_groomName.text = cardInfo.m_maleRoleName;
        m_brideName.text = cardInfo.m_femaleRoleName;
        // Both dates are cast to int, turned into a DateTime by
        // CommonFunc.GetDateTimeByInt32From1970 and shown as year-month-day.
        m_coupleData.text = CommonFunc.GetDateTimeByInt32From1970((int)cardInfo.m_coupleData).ToString("yyyy-MM-dd");
        m_marriageData.text = CommonFunc.GetDateTimeByInt32From1970((int)cardInfo.m_marriageData).ToString("yyyy-MM-dd");
        m_blessValue.text = cardInfo.m_blessingValue.ToString();
        // A rank of zero or below shows the No_Ranking tip text instead of a number.
        if (cardInfo.m_rankId <= 0)
        {
            m_rankValue.text = SystemTips.GetTipsContent("No_Ranking");
        }
        else
        {
            m_rankValue.text = cardInfo.m_rankId.ToString();
        }
        m_intimacyValue.text = cardInfo.m_intimacy.ToString();
        m_loveDeclaration.text = cardInfo.m_loveDeclaration;
        // Photo capture is offered only when the card belongs to the viewer's own married couple,
        // matched by pair id.
        if (CoupleData.m_HasCouple && CoupleData.m_MyCoupleInfo.m_HasMarried && CoupleData.m_pairId == cardInfo.m_coupleId)
        {
            PhotoCaptureControl.AttachPhotoCapture(m_CaptureDock, false, OnStartPhotoCallback, OnEndPhotoCallback);
        }

        // Labels are filled at once; the models load over later frames, and ReadyShow is set only
        // at the end of ShowPlayers.
        StartCoroutine("ShowPlayers");
    }

    private void GetPersonInfo(uint roleID)
    {
        GameMsg_C2S_GetPersonInfo gameMsg = new GameMsg_C2S_GetPersonInfo()
        {
            m_RoleID = roleID
        };
        NetworkMgr.SendMsg(gameMsg);
    }

    private IEnumerator ShowPlayers()
    {
        // Replies come back through OnGetPersonInfoResult, which starts the model coroutines that
        // set the flags polled below.
        GetPersonInfo(m_cardInfo.m_maleRoleId);
        GetPersonInfo(m_cardInfo.m_femaleRoleId);

        // Polls once per frame with no time limit; the loop only ends when both flags are set or
        // the coroutine is stopped by name.
        while (!m_boyReady || !m_girlReady)
        {
            yield return null;
        }

        CoupleAni coupleAni = new CoupleAni();
        // The second flag is true for the groom call and false for the bride call, with the
        // players' order swapped; both lists must match in length because PlayAinmation indexes
        // them together.
        m_boyAniList = coupleAni.GetListCoupleAni(true,true,m_GroomPlayer,m_BridePlayer);
        m_girlAniList = coupleAni.GetListCoupleAni(true, false, m_BridePlayer, m_GroomPlayer);

        // On a length mismatch nothing is prepared or played, but ReadyShow is still set below so
        // the card shows.
        if (m_boyAniList.Count != m_girlAniList.Count)
        {
            Debug.LogError("WeddingBlessCard_Control couple animation data error");
        }
        else
        {
            IEnumerator itor = null;

            PlayerWorldStyle boyStyle = m_GroomPlayer.RoleStyle as PlayerWorldStyle;
            if (boyStyle != null)
            {
                // The preparation enumerator is stepped by hand, one MoveNext per frame, so groom
                // and bride preparation run one after the other.
                itor = boyStyle.PrepareCoupleAnimation(true, gameObject, m_boyAniList);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
            else
            {
                Debug.LogError("Boy PlayerWorldStyle can not be null.");
            }

            PlayerWorldStyle girlStyle = m_BridePlayer.RoleStyle as PlayerWorldStyle;
            if (girlStyle != null)
            {
                itor = girlStyle.PrepareCoupleAnimation(false, gameObject, m_girlAniList);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
            else
            {
                Debug.LogError("Girl PlayerWorldStyle can not be null.");
            }

            // The first pair plays as soon as both sides are prepared; later pairs come through
            // PlayAinmationEvent.
            PlayAinmation();
        }
        ReadyShow = true;
    }

    private void OnClickCloseBtn()
    {
        UIMgr.CloseUI(this);
    }

    /// <summary>
    /// Returns the window to its unloaded state. It can run when nothing is loaded, as each list
    /// and player is null-checked.
    /// </summary>
    private void ClearData()
    {
        m_groomName.text = string.Empty;
        m_brideName.text = string.Empty;
        m_coupleData.text = string.Empty;
        m_marriageData.text = string.Empty;
        m_blessValue.text = string.Empty;
        m_rankValue.text = string.Empty;
        m_intimacyValue.text = string.Empty;
        m_loveDeclaration.text = string.Empty;

        m_cardInfo = null;

        m_boyReady = false;
        m_girlReady = false;

        // Names from both lists are gathered first and released per entry, so a name in both lists
        // is released twice.
        List<string> delist = new List<string>();
        if (m_boyAniList != null)
        {
            delist.AddRange(m_boyAniList);
        }

        if (m_girlAniList != null)
        {
            delist.AddRange(m_girlAniList);
        }
        for (int i = 0; i < delist.Count; i++)
        {
            AnimationLoader.ReleaseSingleAnimation(delist[i]);
        }
        startWatch = false;
        m_boyAniList = null;
        m_girlAniList = null;

        if (m_GroomPlayer != null)
        {
            // The field is cleared before DestroyPlayerImmediate runs, so nothing reading
            // m_GroomPlayer during or after the call sees the destroyed player.
            PlayerBase _gPlayer = m_GroomPlayer;
            m_GroomPlayer = null;
            _gPlayer.DestroyPlayerImmediate();
        }
        if (m_BridePlayer != null)
        {
            PlayerBase _bPlayer = m_BridePlayer;
            m_BridePlayer = null;
            _bPlayer.DestroyPlayerImmediate();
        }
    }

    /// <summary>
    /// While a photo is taken, the chat scroll and every object in m_HiddenUI are hidden;
    /// OnEndPhotoCallback shows them again.
    /// </summary>
    void OnStartPhotoCallback()
    {
        ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(false);
        for (int i = 0; i < m_HiddenUI.Length; i++)
        {
            m_HiddenUI[i].SetActive(false);
        }
    }

    void OnEndPhotoCallback()
    {
        ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(true);
        for (int i = 0; i < m_HiddenUI.Length; i++)
        {
            m_HiddenUI[i].SetActive(true);
        }
    }

    void OnGetPersonInfoResult(GameMsgBase msg)
    {
        GameMsg_S2C_GetPersonInfoResult respons = msg as GameMsg_S2C_GetPersonInfoResult;
        if (respons != null)
        {
            // Replies are routed by GetPersonSexType, not by arrival order, so the two replies may
            // come back in either order.
            if (GetPersonSexType(respons.personInfo) == Sex_Type.Male)
            {
                StartCoroutine("ShowBoyModel", respons.personInfo);            
            }
            else
            {
                StartCoroutine("ShowGirlModel", respons.personInfo);                
            }
        }
    }

    /// <summary>
    /// 获取当前人性别
    /// </summary>
    Sex_Type GetPersonSexType(PersonInfo personInfo)
    {
        // When m_nSmallRoleId is non-zero the reported sex is ignored: that role fills the bride
        // slot and any other role the groom slot. Example: with m_nSmallRoleId 42, role 42 gives
        // Female and role 7 gives Male; with 0, m_cSex decides.
        Sex_Type sexType = (Sex_Type)personInfo.m_cSex;
        if (m_cardInfo.m_nSmallRoleId != 0)
        {
            if (personInfo.m_nRoleId == m_cardInfo.m_nSmallRoleId)
            {
                sexType = Sex_Type.Female;
            }
            else
            {
                sexType = Sex_Type.Male;
            }
        }
        
        return sexType;
    }
    /// <summary>
    /// The model's body sex comes from m_cSex even when GetPersonSexType placed this reply in the
    /// groom slot.
    /// </summary>
    private IEnumerator ShowBoyModel(PersonInfo m_PlayerInfo)
    {
        BriefAttr attr = new BriefAttr();
        attr.m_strRoleName = m_PlayerInfo.m_roleName;
        attr.m_bIsBoy = m_PlayerInfo.m_cSex == (byte)Sex_Type.Male;
        attr.m_nSkinColor = m_PlayerInfo.m_cSkin;
        m_GroomPlayer = PlayerManager.CreateLogic(attr, true, m_PlayerInfo.m_ItemPacket,m_PlayerInfo.m_GenePacket);
        IEnumerator itor = m_GroomPlayer.CreatePhysics(false, PhysicsType.Capsule);
        while (itor.MoveNext())
        {
            yield return null;
        }

        m_GroomPlayer.cachedTransform.position = m_playerPosition;
        // Only the groom gets a UI role camera, spanning the positions of the two rect markers,
        // and the scrutinize control targets the groom.
        m_GroomPlayer.CreateUIRoleCamera(m_ShowRectTL.position,  m_ShowRectBR.position, m_ShowCamera);
        m_ScrutinizeControl.TargetPlayer = m_GroomPlayer;
        // ShowPlayers sees this flag on its next frame, after scaling below has already run.
        m_boyReady = true;
        ResetRoleSize(m_GroomPlayer, Sex_Type.Male);
    }
    private IEnumerator ShowGirlModel(PersonInfo info)
    {
        BriefAttr attr = new BriefAttr();
        attr.m_strRoleName = info.m_roleName;
        attr.m_bIsBoy = info.m_cSex == (byte)Sex_Type.Male;
        attr.m_nSkinColor = info.m_cSkin;
        m_BridePlayer = PlayerManager.CreateLogic(attr, true, info.m_ItemPacket,info.m_GenePacket);
        IEnumerator itor = m_BridePlayer.CreatePhysics(false, PhysicsType.Capsule);
        while (itor.MoveNext())
        {
            yield return null;
        }

        m_BridePlayer.cachedTransform.position = m_playerPosition;
        // The bride is set to world style and moved to the Player_UI layer here; the groom
        // coroutine takes neither step.
        m_BridePlayer.CurrentStyle = PlayerStyleType.World;
        m_BridePlayer.ChangeCurrentLayer(GameLayer.Player_UI, GameLayer.NONE); 
        m_girlReady = true;
        ResetRoleSize(m_BridePlayer, Sex_Type.Female);
    }

    /// <summary>
    /// 播放动作
    /// </summary>
    private void PlayAinmation()
    {
        // Mismatched or empty lists play nothing. Random.Range with int bounds excludes the upper
        // one, so with 4 entries index is 0 to 3, and the same index picks both partners' moves so
        // they stay paired.
        if (m_girlAniList.Count == m_boyAniList.Count)
        {
            int len = m_girlAniList.Count;
            if (len > 0)
            {
                int index = UnityEngine.Random.Range(0, len);
                string boyAni = m_boyAniList[index];
                // An empty name skips only that partner; the other still plays.
                if (!string.IsNullOrEmpty(boyAni))
                {
                    PlayerWorldStyle boyStyle = m_GroomPlayer.RoleStyle as PlayerWorldStyle;
                    if (boyStyle != null)
                    {
                        boyStyle.PlaySingleAnimation(boyAni);
                    }
                }
                string girlAni = m_girlAniList[index];
                if (!string.IsNullOrEmpty(girlAni))
                {
                    PlayerWorldStyle girlStyle = m_BridePlayer.RoleStyle as PlayerWorldStyle;
                    if (girlStyle != null)
                    {
                        girlStyle.PlaySingleAnimation(girlAni);
                    }
                }
            }    
        }
    }

    /// <summary>
    /// 播放动作事件
    /// </summary>
    private void PlayAinmationEvent(AnimationEvent aEvent)
    {
        // Takes an AnimationEvent and rearms the 2-second countdown so Update plays the next
        // random pair.
        interval = 2;
        startWatch = true;
    }

    /// <summary>
    /// 设置人物大小
    /// </summary>
    private void ResetRoleSize(PlayerBase player, Sex_Type sexType)
    {
        // The groom is scaled by 1.058 on every axis, any other sex by 1; the scale is set
        // outright, so repeated calls do not compound.
        Vector3 vct3 = Vector3.one;
        if (sexType == Sex_Type.Male)
        {
            vct3 = Vector3.one * 1.058f;
        }
        player.transform.localScale = vct3;
    }
}
