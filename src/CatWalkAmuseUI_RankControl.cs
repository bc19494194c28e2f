/*
 * Rank window for dance groups. Start fills the left and right column headings from tips.
 * OnShowWnd reads a GameMSG_S2C_TShow_GetTopListRes from the window data and puts the first three
 * entries into the podium head icons and rank items. Entries from index 3 on are paired into
 * two-per-row grid data, and the player's own rank text is set before the base call. OnHideWnd
 * releases the icons, blanks the three items and empties the grid, which OnShowWnd depends on
 * because it only adds rows.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.CatWalk;

public class CatWalkAmuseUI_RankControl : UIWnd {

	/// <summary>
	/// UIMgr knows this window by this flag; OnClickClose hides it with the same flag.
	/// </summary>
	public override UIFlag UIID 
	{
		get { return UIFlag.ui_catwalkamuserank; }
	}

    [SerializeField]
    private HeadIconTexture m_headIcon1;

    [SerializeField]
    private HeadIconTexture m_headIcon2;

    [SerializeField]
    private HeadIconTexture m_headIcon3;

	[SerializeField]
	private CatWalkAmuseUI_RankItem m_rankItem1;

    [SerializeField]
    private CatWalkAmuseUI_RankItem m_rankItem2;
    
    [SerializeField]
    private CatWalkAmuseUI_RankItem m_rankItem3;
    
    [SerializeField]
    private UIDraggableGrid						m_MemberGrid;

    [SerializeField]
    private UIDraggablePanel                    m_UIDraggablePanel;

    [SerializeField]
    private UILabel                             m_txtTitleRankLeft;

    [SerializeField]
    private UILabel                             m_txtTitleNameLeft;

    [SerializeField]
    private UILabel                             m_txtTitleScoreLeft;
    
    [SerializeField]
    private UILabel                             m_txtTitleRankRight;

    [SerializeField]
    private UILabel                             m_txtTitleNameRight;
    
    [SerializeField]
    private UILabel                             m_txtTitleScoreRight;

	[SerializeField]
	private UILabel								m_txtMyRank;

    [SerializeField]
    private TweenPosition                       m_tweenMyRank;

    /// <summary>
    /// Whether the my-rank tween was last played forward; flipped on each click.
    /// </summary>
    private bool                                m_isMyRankEnable = false;
    
    void Start()
    {
        // Both columns get the same headings because the grid shows two entries per row.
        string tips = SystemTips.GetTipsContent("CatWalkAmusementDanceGroupTitleRank");

        m_txtTitleRankLeft.text = tips;

        m_txtTitleRankRight.text = tips;

        tips = SystemTips.GetTipsContent("CatWalkAmusementDanceGroupTitleName");
        
        m_txtTitleNameLeft.text = tips;
         
        m_txtTitleNameRight.text = tips;

        tips = SystemTips.GetTipsContent("CatWalkAmusementDanceGroupTitleScore");

        m_txtTitleScoreLeft.text = tips;
        
        m_txtTitleScoreRight.text = tips;
    }

	public override void OnShowWnd(WndData wndData)
	{
        // Only the drag panel is attached; CatWalkAmuseUI_RankGroup.OnCellCreate reads it as
        // attachData[0].
        m_MemberGrid.AttachData(m_UIDraggablePanel);

		// Blanking the items to "--" first means slots with no data never keep old text.
		m_rankItem1.ReleaseRankListItem();

        m_rankItem2.ReleaseRankListItem();
        
        m_rankItem3.ReleaseRankListItem();

        // "as" gives null when ExData is missing or of another type, which leads to the error log
        // below.
        GameMSG_S2C_TShow_GetTopListRes gtMsg = wndData.ExData as GameMSG_S2C_TShow_GetTopListRes;

        if (gtMsg != null)
        {
            List<TShowTopInfo> listRankInfo = gtMsg.m_listTopInfos;

            if (listRankInfo != null)
            {
                if (listRankInfo.Count > 0)
                {
                    TShowTopInfo rankInfo1 = listRankInfo[0];

                    // A null entry skips the head icon but still reaches InitRankListItem, which
                    // leaves "--".
                    if (rankInfo1 != null)
                    {
                        m_headIcon1.InitHeadIcon(rankInfo1.m_nRoleID, rankInfo1.m_isBoy);
                    }

                    // The index is zero-based; InitRankListItem shows it as rank 1.
                    m_rankItem1.InitRankListItem(rankInfo1, 0);
                }
                else
                {
                    m_headIcon1.ReleaseHeadIcon();    
                }

                if (listRankInfo.Count > 1)
                {
                    TShowTopInfo rankInfo2 = listRankInfo[1];

                    if (rankInfo2 != null)
                    {
                        m_headIcon2.InitHeadIcon(rankInfo2.m_nRoleID, rankInfo2.m_isBoy);
                    }

                    m_rankItem2.InitRankListItem(rankInfo2, 1);   
                }
                else
                {
                    m_headIcon2.ReleaseHeadIcon();    
                }

                if (listRankInfo.Count > 2)
                {
                    TShowTopInfo rankInfo3 = listRankInfo[2];

                    if (rankInfo3 != null)
                    {
                        m_headIcon3.InitHeadIcon(rankInfo3.m_nRoleID, rankInfo3.m_isBoy);
                    }

                    m_rankItem3.InitRankListItem(rankInfo3, 2);
                }
                else
                {
                    m_headIcon3.ReleaseHeadIcon();    
                }

                if (listRankInfo.Count > 3)
                {
                    // nIndex advances inside the body, taking one or two entries per row; with 8
                    // entries the rows hold 3-4, 5-6 and 7 alone.
                    for (int nIndex = 3; nIndex < listRankInfo.Count; )
                    {
                        CatWalkAmuseRankGroupInfo catWalkAmuseRankGroup = new CatWalkAmuseRankGroupInfo();

                        catWalkAmuseRankGroup.m_leftInfo = listRankInfo[nIndex];
                        
                        catWalkAmuseRankGroup.m_nLeftIndex = nIndex;
                        
                        nIndex ++;

                        if (nIndex < listRankInfo.Count)
                        {
                            catWalkAmuseRankGroup.m_rightInfo = listRankInfo[nIndex];
                            
                            catWalkAmuseRankGroup.m_nRightIndex = nIndex;
                           
                            nIndex ++;
                        }

                        m_MemberGrid.AddData(catWalkAmuseRankGroup);
                    }
                }
            }
			
			// A rank of 0 shows the no-rank tip; any other value shows "No." plus the number, such
			// as "No.12".
			if(gtMsg.m_nMyRank == 0)
                m_txtMyRank.text = SystemTips.GetTipsContent("CatWalkMain_NoRank");
            else
                m_txtMyRank.text = "No." + gtMsg.m_nMyRank.ToString();
        }
        else
        {
            Debug.LogError("CatWalkAmuseUI_RankControl OnShowWnd, gtMsg can not be null.");
        }
        
		// The base call comes after the data is filled, and also runs when the message is null.
		base.OnShowWnd (wndData);
	}

	public override void OnHideWnd()
	{
        m_headIcon1.ReleaseHeadIcon();
        
        m_headIcon2.ReleaseHeadIcon();
        
        m_headIcon3.ReleaseHeadIcon();
        
		m_rankItem1.ReleaseRankListItem();

        m_rankItem2.ReleaseRankListItem();
        
        m_rankItem3.ReleaseRankListItem();

        // Grid rows are removed only here, so the next OnShowWnd starts from an empty grid.
        m_MemberGrid.ClearData();

		base.OnHideWnd();
	}

	private void OnClickClose()
	{
		UIMgr.HideUI(UIFlag.ui_catwalkamuserank);
	}

    private void OnClickMyRank()
    {
        m_isMyRankEnable = !m_isMyRankEnable;

        // Each click flips direction: odd clicks play the tween forward, even clicks play it back.
        m_tweenMyRank.Play(m_isMyRankEnable);
    }
}
