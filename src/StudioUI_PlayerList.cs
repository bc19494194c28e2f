/*
 * Fills the fixed array of player slots from StudioData's guests, then hides every slot left over.
 * RefreshStudioPlayer hides all slots first and then fills them again.
 */
using System.Collections.Generic;

using PrideLor.Client.Logic.Studio;
using UnityEngine;

public class StudioUI_PlayerList : MonoBehaviour
{
    [SerializeField]
    private StudioUI_PlayerItem[] m_PlayerItems;
    [SerializeField]
    private StudioUI_PlayerOptions m_OptionList;

    public void InitSutdioPlayer()
    {
        // The SortedDictionary keeps its values in ascending byte key order, so slot 0 gets the
        // guest with the lowest key.
        SortedDictionary<byte,PrideLor.Client.Logic.Studio.StudioPlayerInfo> studioPlayerList = StudioData.GetStudioGuestsPos();
        int itemIndex = 0;
        foreach (PrideLor.Client.Logic.Studio.StudioPlayerInfo item in studioPlayerList.Values)
        {
            m_PlayerItems[itemIndex].ShowPlayerItem(true, item, m_OptionList);
            itemIndex++;
        }
        // Continues from the first unused slot and hides the rest, so players who have left are
        // not shown.
        for (; itemIndex < m_PlayerItems.Length; itemIndex++)
        {
            m_PlayerItems[itemIndex].ShowPlayerItem(false, null, null);
        }
    }

    public void RefreshStudioPlayer()
    {
        for (int i = 0; i < m_PlayerItems.Length; i++)
        {
            m_PlayerItems[i].ShowPlayerItem(false, null, null);
        }
        InitSutdioPlayer();
    }
}
