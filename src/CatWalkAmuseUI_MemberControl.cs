/*
 * Fills a draggable grid with show members, two per row, and sizes a background to the member
 * count. InitMemberControl attaches the drag panel and the main object, clears and refreshes the
 * grid, then pairs consecutive entries into CatWalkAmuseMemberGroupInfo rows and refreshes again.
 * ResetBackGround works out columns and rows from the count, capped at 16. It then sets the
 * background panel's clip and the background sprite's scale.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Network.Amusement;

public class CatWalkAmuseUI_MemberControl : MonoBehaviour {

    [SerializeField]
    private UISprite                            m_picBackGround;

    [SerializeField]
    private UIPanel                             m_panelBackGround;

    [SerializeField]
    private int                                 nMaxColCount;

    [SerializeField]
    private float                               m_nItemWidth;

    [SerializeField]
    private float                               m_nItemHeight;

    [SerializeField]
    private float                               m_nBGPaddingWidth;

    [SerializeField]
    private float                               m_nBGPaddingheigh;

	[SerializeField]
	private UIDraggableGrid						m_MemberGrid;

	[SerializeField]
    private UIDraggablePanel                    m_MemberPanel;

    public void InitMemberControl(GameObject mainObj, List<TShowMemberInfo> listMember)
    {
        // Attach order matters: CatWalkAmuseUI_MemberGroup.OnCellCreate reads index 0 as the drag
        // panel and index 1 as the main object.
        m_MemberGrid.AttachData(m_MemberPanel);

		m_MemberGrid.AttachData(mainObj);

        m_MemberGrid.ClearData();

        m_MemberGrid.RefreshGrid();

        m_MemberGrid.SetCacheLine(10);

		m_MemberPanel.ResetPosition();

        if (listMember != null)
        {
            ResetBackGround(listMember.Count);
	
            int nIndex = 0;
            
            // Each pass puts one entry on the left and, if one remains, the next on the right;
            // five members give three rows, the last with no right entry.
            while (nIndex < listMember.Count)
            {
                CatWalkAmuseMemberGroupInfo memberGroup = new CatWalkAmuseMemberGroupInfo();
                
                TShowMemberInfo memberInfo = listMember[nIndex];

                nIndex ++;
               
                if (memberInfo != null)
                {   
                    memberGroup.m_MemberInfoLeft = memberInfo;
                }
                else
                {
                    // nIndex has already advanced, so the logged number is the one-based position
                    // of the null entry.
                    Debug.LogError("AmusementUI_GuestList InitGuestList, AmusementData No Player Info : " + nIndex);
                }

                if (nIndex < listMember.Count)
                {
                    memberInfo = listMember[nIndex];

                    nIndex ++;

                    if (memberInfo != null)
                    {    
                        memberGroup.m_MemberInfoRight = memberInfo;
                    }
                    else
                    {
                        Debug.LogError("AmusementUI_GuestList InitGuestList, AmusementData No Player Info : " + nIndex);
                    }
                }

                m_MemberGrid.AddData(memberGroup);
            }
        }
        else
        {
            Debug.LogError("CatWalkAmuseUI_MemberControl InitMemberControl, listIDs can not be null.");
        }

        // The second refresh shows the rows added after the earlier clear.
        m_MemberGrid.RefreshGrid();
    }

    private void ResetBackGround(int nAllCount)
    {
        int nWidthCount = 0;

        int nHeightCount = 0;

        // Counts above 15 are treated as 16, so the background stops growing at 16 items.
        if (nAllCount > 15)
        {
            nAllCount = 16;    
        }

        if (nAllCount > nMaxColCount)
        {
            nWidthCount = nMaxColCount;

            // nMaxColCount must be non-zero, as it divides here and below. Rows are (count + cols)
            // / cols: 16 items in 4 columns give 5 rows, 6 items give 2.
            nHeightCount = (nAllCount + nMaxColCount) / nMaxColCount;
        }
        else
        {
            nWidthCount = nAllCount;

            nHeightCount = 1;
        }

        Vector4 v4Clip = m_panelBackGround.clipRange;

        // The clip adds 4 units per column to the width and 1 per row to the height.
        v4Clip.z = nWidthCount * m_nItemWidth + nWidthCount * 4;

        v4Clip.w = nHeightCount * m_nItemHeight + nHeightCount * 1;
        
        // Shifts the clip left in proportion to unused columns: with 4 columns and 2 used, x is
        // -(width / 4) * 2.
        v4Clip.x = - v4Clip.z / nMaxColCount * (nMaxColCount - nWidthCount);

        m_panelBackGround.clipRange = v4Clip;

        // The sprite is sized from items plus padding on both sides, without the clip's extra
        // per-item units.
        m_picBackGround.transform.localScale = new Vector3(nWidthCount * m_nItemWidth + m_nBGPaddingWidth * 2, nHeightCount * m_nItemHeight + m_nBGPaddingheigh * 2);
    }
}
