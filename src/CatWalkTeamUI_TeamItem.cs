/*
 * Runs one team card in the catwalk team list, created and driven by CatWalkTeamUI_Unit.
 * InitTeamItem sets the side the info panel opens on and a tween target 200 units away. It then
 * shows either the create-team card (team ID uint.MaxValue) or a normal card filled from
 * CatWalkTeamData's profile list. CreatePlayerIcons places pooled icon and info items into fixed
 * anchors, sums the scores and places the Join button, then hides leftover pooled items. Clicking
 * the card toggles its info view through the owning unit, which plays the animations and moves the
 * card in the other row.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Logic.CatWalk;

public class CatWalkTeamUI_TeamItem : NetMonoBehaviour
{
    #region Editor obj
    /// <summary>
    /// One anchor per member icon slot; its length caps how many icons can be placed and decides
    /// where the Join button can go.
    /// </summary>
    [SerializeField]
    private Transform[] m_transAnchorIcons;

    [SerializeField]
    private CatWalkTeamUI_PlayerIconItem m_preIconItem;

    /// <summary>
    /// One anchor per info row, indexed by m_nInfoUsePos.
    /// </summary>
    [SerializeField]
    private Transform[] m_transAnchorInfos;

    [SerializeField]
    private CatWalkTeamUI_PlayerInfoItem m_preInfoItem;

    [SerializeField]
    private GameObject m_BtnJoin;

    [SerializeField]
    private UILabel m_txtRoomNum; 

    [SerializeField]
    private UILabel m_txtTitle;

    [SerializeField]
    private UILabel m_txtScore;

    [SerializeField]
    private PlayMakerFSM m_FSMAni;

    [SerializeField]
    private TweenPosition m_TweenPosition;

    [SerializeField]
    private GameObject m_ObjDownBackGround;

    [SerializeField]
    private GameObject m_ObjUpBackGround;

    [SerializeField]
    private GameObject m_ObjInfoNode;

    [SerializeField]
    private GameObject m_ObjDownInfoAnchor;

    [SerializeField]
    private GameObject m_ObjUpInfoAnchor;

    [SerializeField]
    private GameObject m_NormalNode;

    [SerializeField]
    private GameObject m_CreateTeamNode;

	#endregion

    #region Data
    private bool m_isDownOpen = false;
    public bool IsEnableInfoView
    {
        get { return m_isEnableInfoView; }
    }
    public bool IsDownOpen
    {
        get { return m_isDownOpen; }
    }

    public PlayMakerFSM FSMAni
    {
        get { return m_FSMAni; }
    }

    private CatWalkTeamUI_Unit m_TeamUnit;
    /// <summary>
    /// Index across all pages, given by the unit as page * items per page + position. It feeds the
    /// room number and EnableMaxTeamView.
    /// </summary>
    private int m_nIndex;
    private uint m_nTeamID;
    /// <summary>
    /// Holds the same list object CatWalkTeamData returned, so RefreshTeamItem rebuilds from
    /// whatever that list holds at the time.
    /// </summary>
    private List<TShowPlayerClothGroupProfile> m_CurPlayerList;
    private bool m_isEnableInfoView = false;
    /// <summary>
    /// Filled at the end of InitTeamItem and shifted in z by FloatBoxCollider while the info view
    /// is open.
    /// </summary>
    private BoxCollider[] m_arrBoxCollider;

    /// <summary>
    /// Pooled icon items; m_nIconUsePos is the next slot to hand out and resets to 0 on every free.
    /// </summary>
    private List<CatWalkTeamUI_PlayerIconItem> m_ListItemIcons = new List<CatWalkTeamUI_PlayerIconItem>();
    private int m_nIconUsePos = 0;
    private List<CatWalkTeamUI_PlayerInfoItem> m_ListItemInfos = new List<CatWalkTeamUI_PlayerInfoItem>();
    private int m_nInfoUsePos = 0;

    #endregion


    #region Logic control

    /// <summary>
    /// The tween starts disabled so it only plays through CallPassiveMoveAni.
    /// </summary>
    void Start()
    {
        GlobalFunc.SetFont(this.gameObject);

        m_TweenPosition.enabled = false;

        

        m_txtTitle.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("CatWalkTeamScore");
    }

    public void InitTeamItem(uint nTeamID, bool isDownOpen, CatWalkTeamUI_Unit unit, int nIndex)
    {
        Vector3 pos = this.transform.localPosition;
        // The tween runs from the current position to 200 units above it (down-opening) or below
        // it (up-opening). Example: (0,-100,0) opening down gives a target of (0,100,0).
        m_TweenPosition.from = this.transform.localPosition;
        if (isDownOpen)
        {
            pos += new Vector3(0, 200f, 0);
            m_ObjDownBackGround.SetActive(true);
            m_ObjUpBackGround.SetActive(false);
            // The info node is reparented to the matching anchor, then its scale and position are
            // reset so it sits exactly on that anchor.
            m_ObjInfoNode.transform.parent = m_ObjDownInfoAnchor.transform;
        }
        else
        {
            pos -= new Vector3(0, 200f, 0);
            m_ObjDownBackGround.SetActive(false);
            m_ObjUpBackGround.SetActive(true);
            m_ObjInfoNode.transform.parent = m_ObjUpInfoAnchor.transform;
        }
        m_ObjInfoNode.transform.localScale = Vector3.one;
        m_ObjInfoNode.transform.localPosition = Vector3.zero;
        m_TweenPosition.to = pos;
        // uint.MaxValue marks the create-team placeholder that CatWalkTeamUI_Unit adds. Here
        // m_nTeamID, m_TeamUnit and m_nIndex are not updated, so a pooled item keeps the values it
        // had before.
        if (nTeamID == uint.MaxValue)
        {
            m_NormalNode.SetActive(false);
            m_CreateTeamNode.SetActive(true);
        }
        else
        {
            m_CreateTeamNode.SetActive(false);
            m_NormalNode.SetActive(true);
            m_nTeamID = nTeamID;
            m_isDownOpen = isDownOpen;
            m_TeamUnit = unit;
            m_nIndex = nIndex;
            // Room number is 1-based and zero-padded to three digits, e.g. index 4 shows "005".
            m_txtRoomNum.text = (nIndex + 1).ToString("000");
            List<TShowPlayerClothGroupProfile> gtPlayerList = CatWalkTeamData.GetTeamClothGroupProfile(nTeamID);
            if (gtPlayerList != null)
            {
                m_CurPlayerList = gtPlayerList;
                CreatePlayerIcons();
            }
            else
            {
                UnityEngine.Debug.LogError("CatWalkTeamUI_TeamItem CreatePlayerIcons,gtPlayerList can not be null.");
            }
        }
        // GetComponentsInChildren without includeInactive skips inactive objects, so only
        // colliders under the node just activated are collected.
        m_arrBoxCollider = this.GetComponentsInChildren<BoxCollider>();
    }

    public void RefreshTeamItem()
    {
        CreatePlayerIcons();
    }

    /// <summary>
    /// Both use counters restart at 0, so pooled items are reused from the first anchor on each
    /// rebuild.
    /// </summary>
    private void CreatePlayerIcons()
    {
        m_nIconUsePos = 0;
        m_nInfoUsePos = 0;
        int nTotalScore = 0;
        for (int i = 0; i < m_CurPlayerList.Count; i++)
        {
            nTotalScore += m_CurPlayerList[i].m_nScore;

            CatWalkTeamUI_PlayerIconItem playerItem = GetEmptyIconItemNode();
            if (playerItem != null)
            {
                playerItem.InitPlayerItem(
                    m_nTeamID,
                    m_CurPlayerList[i].m_nRoleID,
                    m_CurPlayerList[i].m_strName,
                    m_TeamUnit.TeamControl);
            }
            else
            {
                Debug.LogError("CatWalkTeamUI_TeamItem CreatePlayerIcons,playerItem can not be null.");
            }

            CatWalkTeamUI_PlayerInfoItem infoItem = GetEmptyInfoItemNode();
            if (infoItem != null)
            {
                infoItem.InitInfoItem(m_CurPlayerList[i].m_strName,
                    m_CurPlayerList[i].m_nCount,
                    m_CurPlayerList[i].m_nScore);
            }
            else
            {
                Debug.LogError("CatWalkTeamUI_TeamItem CreatePlayerIcons,playerItem can not be null.");
            }
        }

        // Join is offered only when the player has no team and an anchor is free, and it sits in
        // the anchor just after the last member. Example: 3 members with 5 anchors puts it in
        // anchor 3; 5 members hides it.
        if (!CatWalkTeamData.HasTeam)
        {
            if (m_CurPlayerList.Count < m_transAnchorIcons.Length)
            {
                m_BtnJoin.transform.parent = m_transAnchorIcons[m_CurPlayerList.Count];
                m_BtnJoin.transform.localPosition = Vector3.zero;
                m_BtnJoin.SetActive(true);
            }
            else
            {
                m_BtnJoin.SetActive(false);
            }
        }
        else
        {
            m_BtnJoin.SetActive(false);
        }

        m_txtScore.text = nTotalScore.ToString();

        // Icons and info rows past the member count are hidden.
        FreeEmptyIconItemNode(m_CurPlayerList.Count);
        FreeEmptyInfoItemNode(m_CurPlayerList.Count);
    }

    /// <summary>
    /// When the player already has a team, a tip says whether it is this team or another; otherwise
    /// an enter request is sent. StartWaiting on the enter type runs in both branches.
    /// </summary>
    public void OnClickJoinTeam()
    {
        if (CatWalkTeamData.HasTeam)
        {
            if (CatWalkTeamData.MyTeamID == m_nTeamID)
            {
                TipsBoxControl.ShowOKTipsBox(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("CatWalkTeam_HasTeamSelf"), null);
            }
            else
            {
                TipsBoxControl.ShowOKTipsBox(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("CatWalkTeam_HasTeamOther"), null);
            }
        }
        else
        {
            GameMsg_C2S_TShow_EnterTeam msg = new GameMsg_C2S_TShow_EnterTeam();
            msg.m_nTeamID = m_nTeamID;
            NetworkMgr.SendMsg(msg);
        }
        MsgWaitMgr.StartWaiting(GameMsgType.MsgType_TShow_EnterTeam);
    }

    public void OnClickCreateTeam()
    {
        GameMsg_C2S_TShow_CreateTeam msg = new GameMsg_C2S_TShow_CreateTeam();
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MsgType_TShow_CreateTeam);
    }

    public void OnClickSelectAllItem()
    {
        OnClickShowInfo();
    }

    /// <summary>
    /// Flips the local flag, shifts the colliders, then asks the unit to expand or collapse this
    /// index. The unit collapses any other expanded card first.
    /// </summary>
    public void OnClickShowInfo()
    {
        if (m_TeamUnit != null)
        {
            m_isEnableInfoView = !m_isEnableInfoView;
            FloatBoxCollider(m_isEnableInfoView);
            m_TeamUnit.EnableMaxTeamView(m_nIndex, m_isEnableInfoView);
        }
        else
        {
            Debug.LogError("CatWalkTeamUI_TeamItem OnClickShowInfo,m_TeamUnit can not be null.");
        }
    }

    public void CallPassiveMoveAni(bool isOut)
    {
        m_TweenPosition.Play(isOut);
    }

    /// <summary>
    /// Opening moves each collider centre 20 toward negative z and closing moves it back, so calls
    /// must alternate or the offset builds up. Example: z 0 becomes -20, then 0 again.
    /// </summary>
    private void FloatBoxCollider(bool isFloat)
    {
        for (int i = 0; i < m_arrBoxCollider.Length; ++i)
        {
            Vector3 center = m_arrBoxCollider[i].center;
            if (isFloat)
            {
                center.z -= 20f;
            }
            else
            {
                center.z += 20f;
            }
            m_arrBoxCollider[i].center = center;
        }
    }
    #endregion

    #region Item Node
    /// <summary>
    /// Frees every icon item; info items are left as they are.
    /// </summary>
    public void ReleaseTeamItem()
    {
        m_nIconUsePos = 0;
        FreeEmptyIconItemNode(0);
    }
    /// <summary>
    /// Returns null once every icon anchor is in use. Otherwise it reuses the pooled item at the
    /// counter or instantiates the prefab and appends it, then parents it to the anchor, resets its
    /// transform, activates it and advances the counter.
    /// </summary>
    private CatWalkTeamUI_PlayerIconItem GetEmptyIconItemNode()
    {
        if (m_nIconUsePos == m_transAnchorIcons.Length)
        {
            Debug.LogError("CatWalkTeamUI_TeamItem GetEmptyItemNode,m_transAnchor.Length less than PlayerInfo,Check it!");
            return null;
        }

        CatWalkTeamUI_PlayerIconItem item = null;

        if (m_ListItemIcons.Count <= m_nIconUsePos)
        {
            GameObject obj = GameObject.Instantiate(m_preIconItem.gameObject) as GameObject;
            if (obj != null)
            {
                obj.transform.localScale = Vector3.one;
                item = obj.GetComponent<CatWalkTeamUI_PlayerIconItem>();
                m_ListItemIcons.Add(item);
            }
        }
        else
        {
            item = m_ListItemIcons[m_nIconUsePos];
        }

        item.transform.parent = m_transAnchorIcons[m_nIconUsePos];
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;
        item.gameObject.SetActive(true);

        m_nIconUsePos++;
        return item;
    }

    /// <summary>
    /// Releases and hides items from nPos to the end. The counter resets to 0 even when nothing is
    /// hidden.
    /// </summary>
    public void FreeEmptyIconItemNode(int nPos)
    {
        m_nIconUsePos = 0;

        if (nPos >= m_ListItemIcons.Count)
        {
            return;
        }

        for (int i = nPos; i < m_ListItemIcons.Count; i++)
        {
            m_ListItemIcons[i].ReleasePlayerItem();
            m_ListItemIcons[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Same pooling as the icon version, but with no check against the number of info anchors.
    /// </summary>
    private CatWalkTeamUI_PlayerInfoItem GetEmptyInfoItemNode()
    {
        CatWalkTeamUI_PlayerInfoItem item = null;

        if (m_ListItemInfos.Count <= m_nInfoUsePos)
        {
            GameObject obj = GameObject.Instantiate(m_preInfoItem.gameObject) as GameObject;
            if (obj != null)
            {
                obj.transform.localScale = Vector3.one;
                item = obj.GetComponent<CatWalkTeamUI_PlayerInfoItem>();
                m_ListItemInfos.Add(item);
            }
        }
        else
        {
            item = m_ListItemInfos[m_nInfoUsePos];
        }

        item.transform.parent = m_transAnchorInfos[m_nInfoUsePos];
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;
        item.gameObject.SetActive(true);

        m_nInfoUsePos++;
        return item;
    }

    /// <summary>
    /// Hides info items from nPos onward; unlike the icon version, it makes no release call.
    /// </summary>
    public void FreeEmptyInfoItemNode(int nPos)
    {
        m_nInfoUsePos = 0;

        if (nPos >= m_ListItemInfos.Count)
        {
            return;
        }

        for (int i = nPos; i < m_ListItemInfos.Count; i++)
        {
            m_ListItemInfos[i].gameObject.SetActive(false);
        }
    }
    #endregion
}
