/*
 * Shows one replay row: a win or lose marker and two grids of player icons, one grid per team,
 * filled from a CatWalkReplayInfo. InitItem fills each grid through a cursor over a pool of icons.
 * GetEmptyItemNodeLeft/Right hands out the icon at the cursor, or instantiates a new one from
 * m_prePlayerIcon, and advances the cursor. FreeEmptyItemNodeLeft/Right then hides the surplus
 * icons and resets the cursor to zero. Icons stay pooled across InitItem calls until
 * ReleaseReplayItem destroys them, and OnClickReplay starts playback of this row's replay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic.CatWalk;

public class CatWalkReplayUI_Item : MonoBehaviour
{
    [SerializeField]
    UISprite    m_picWin;
    [SerializeField]
    UISprite    m_picLose;
    
    [SerializeField]
    CatWalkReplayUI_PlayerIcon  m_prePlayerIcon;
    [SerializeField]
    UISimpleGrid    m_selfGridLeft;
    [SerializeField]
    UISimpleGrid    m_selfGridRight;
    /// <summary>
    /// Cursor into m_ListItemLeft for the next icon to hand out; InitItem zeroes it before the team
    /// loop and FreeEmptyItemNodeLeft zeroes it again afterwards.
    /// </summary>
    int     m_nUsePosLeft;
    /// <summary>
    /// Same cursor for m_ListItemRight and team B.
    /// </summary>
    int     m_nUsePosRight;

    /// <summary>
    /// The row's replay index in CatWalkReplayData, set by InitItem; OnClickReplay selects it.
    /// </summary>
    int     m_nPageIndex;

    /// <summary>
    /// Pooled icons for team A in grid order; icons beyond the current team size are hidden, not
    /// destroyed, so a later larger team can reuse them.
    /// </summary>
    List<CatWalkReplayUI_PlayerIcon>    m_ListItemLeft = new List<CatWalkReplayUI_PlayerIcon>();
    List<CatWalkReplayUI_PlayerIcon>    m_ListItemRight = new List<CatWalkReplayUI_PlayerIcon>();

    public void InitItem(int nIndex, CatWalkReplayInfo roomInfo)
    {
        m_nPageIndex = nIndex;
        // Exactly one of the win and lose sprites is active for the row.
        m_picWin.gameObject.SetActive(roomInfo.m_isWin);
        m_picLose.gameObject.SetActive(!roomInfo.m_isWin);

        // Starting the cursor at zero makes the loop reuse pooled icons from index 0 before it
        // instantiates any new ones.
        m_nUsePosLeft = 0;
        List<uint>  listTeamA = roomInfo.m_listTeamA;
        for (int i = 0; i < listTeamA.Count; ++i)
        {
            CatWalkReplayUI_PlayerIcon  uiCurItem = GetEmptyItemNodeLeft();
            CatWalkBattlePlayerInfo tmpPlayerInfo = roomInfo.GetPlayerInfo(listTeamA[i]);
            // A null icon means instantiation failed; that player is skipped, but the cursor has
            // already advanced past the slot.
            if (uiCurItem != null)
            {
                uiCurItem.InitReplayPlayerIcon(listTeamA[i], tmpPlayerInfo.m_strName, tmpPlayerInfo.m_isBoy);
            }
        }
        // Hides icons past the team size; for example, with 5 pooled icons and 3 players in team
        // A, icons 3 and 4 are deactivated.
        FreeEmptyItemNodeLeft(listTeamA.Count);

        m_nUsePosRight = 0;
        List<uint> listTeamB = roomInfo.m_listTeamB;
        for (int i = 0; i < listTeamB.Count; ++i)
        {
            CatWalkReplayUI_PlayerIcon  uiCurItem = GetEmptyItemNodeRight();
            CatWalkBattlePlayerInfo tmpPlayerInfo = roomInfo.GetPlayerInfo(listTeamB[i]);
            if (uiCurItem != null)
            {
                uiCurItem.InitReplayPlayerIcon(listTeamB[i], tmpPlayerInfo.m_strName, tmpPlayerInfo.m_isBoy);
            }
        }
        // Same trimming for team B's grid.
        FreeEmptyItemNodeRight(listTeamB.Count);
    }

    public void OnClickReplay()
    {
        // The replay is read back from CatWalkReplayData after selection, so the selection must
        // happen first.
        CatWalkReplayData.SelectCatWalkReplayInfo(m_nPageIndex);
        CatWalkReplayInfo curReplayInfo = CatWalkReplayData.SelectReplayInfo;
        // On a win, the player's own dance group is recorded as the winner; otherwise the winner
        // group is set to 0.
        if (curReplayInfo.m_isWin)
        {
            CatWalkBattleData.SetWinGroupID(PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.m_MyGroupId);
        }
        else
        {
            CatWalkBattleData.SetWinGroupID(0);
        }
        // Group ids, team lists and per-round clothing all come from the selected replay; the
        // first argument is passed as 0.
        CatWalkBattleData.InitCatWalkRuntimePK(0, curReplayInfo.m_nGroupAID, curReplayInfo.m_listTeamA, curReplayInfo.m_nGroupBID, curReplayInfo.m_listTeamB, curReplayInfo.m_dicCurrentRoundCloth);
        // The scene switch runs as a coroutine on the shared MainCoroutine object, so it keeps
        // running after this click handler returns.
        MainCoroutine.mainCoroutine.StartCoroutine(MainLogic.SwitchToCatWalk());
    }

    /// <summary>
    /// Releases head icons, destroys the icon GameObjects and empties both lists.
    /// </summary>
    public void     ReleaseReplayItem()
    {
        // Each head icon is released before the grid destroys the icon objects.
        for (int i = 0; i < m_ListItemLeft.Count; ++i)
        {
            m_ListItemLeft[i].ReleaseReplayPlayerIcon();
        }
        m_selfGridLeft.DestoryItems();
        // Emptying the list after DestoryItems means the next InitItem instantiates fresh icons
        // instead of using the old entries.
        m_ListItemLeft.Clear();

        for (int i = 0; i < m_ListItemRight.Count; ++i)
        {
            m_ListItemRight[i].ReleaseReplayPlayerIcon();
        }
        m_selfGridRight.DestoryItems();
        m_ListItemRight.Clear();
    }

    CatWalkReplayUI_PlayerIcon GetEmptyItemNodeLeft()
    {
        CatWalkReplayUI_PlayerIcon returnObj = null;
        // When the cursor has reached the pool size, a new icon is created and appended; otherwise
        // the icon at the cursor is reused. For example, with 2 pooled icons and cursor 2, the new
        // icon becomes index 2.
        if (m_ListItemLeft.Count <= m_nUsePosLeft)
        {
            GameObject newItem = GameObject.Instantiate(m_prePlayerIcon.gameObject) as GameObject;
            if (newItem != null)
            {
                newItem.transform.localScale = Vector3.one;
                returnObj = newItem.GetComponent<CatWalkReplayUI_PlayerIcon>();
                m_ListItemLeft.Add(returnObj);
                m_selfGridLeft.AddItemToGrid(newItem);
            }
        }
        else
        {
            returnObj = m_ListItemLeft[m_nUsePosLeft];
        }

        if (returnObj != null)
        {
            returnObj.gameObject.SetActive(true);
        }
        else
        {
            Debug.LogError("MsgBoxUI_SnsUnit GetEmptyItemNode, returnObj can not be null.");
        }

        // The cursor advances even when no icon was produced, so the next call looks at the
        // following slot.
        ++m_nUsePosLeft;
        return returnObj;
    }

    /// <summary>
    /// Mirrors GetEmptyItemNodeLeft for team B, using m_ListItemRight, m_selfGridRight and
    /// m_nUsePosRight.
    /// </summary>
    CatWalkReplayUI_PlayerIcon GetEmptyItemNodeRight()
    {
        CatWalkReplayUI_PlayerIcon returnObj = null;
        if (m_ListItemRight.Count <= m_nUsePosRight)
        {
            GameObject newItem = GameObject.Instantiate(m_prePlayerIcon.gameObject) as GameObject;
            if (newItem != null)
            {
                newItem.transform.localScale = Vector3.one;
                returnObj = newItem.GetComponent<CatWalkReplayUI_PlayerIcon>();
                m_ListItemRight.Add(returnObj);
                m_selfGridRight.AddItemToGrid(newItem);
            }
        }
        else
        {
            returnObj = m_ListItemRight[m_nUsePosRight];
        }

        if (returnObj != null)
        {
            returnObj.gameObject.SetActive(true);
        }
        else
        {
            Debug.LogError("MsgBoxUI_SnsUnit GetEmptyItemNode, returnObj can not be null.");
        }

        ++m_nUsePosRight;
        return returnObj;
    }

    /// <summary>
    /// Deactivates every left icon from index nPos onward and resets the cursor; an nPos at or
    /// beyond the pool size hides nothing.
    /// </summary>
    public void FreeEmptyItemNodeLeft(int nPos)
    {
        m_nUsePosLeft = 0;
        if (nPos >= m_ListItemLeft.Count)
        {
            return;
        }

        for (int i = nPos; i < m_ListItemLeft.Count; ++i)
        {
            m_ListItemLeft[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Mirrors FreeEmptyItemNodeLeft for the right pool.
    /// </summary>
    public void FreeEmptyItemNodeRight(int nPos)
    {
        m_nUsePosRight = 0;
        if (nPos >= m_ListItemRight.Count)
        {
            return;
        }

        for (int i = nPos; i < m_ListItemRight.Count; ++i)
        {
            m_ListItemRight[i].gameObject.SetActive(false);
        }
    }
}
