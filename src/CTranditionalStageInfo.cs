/*
 * Holds the traditional stage layout. ParseStageInfo copies the speed factor, show-time windows
 * and per-round ball lists from the current stage data, and the match then reads them through
 * ShowTimeList and RoundInfoMap.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


using PrideLor.Client.Common;
using HutongGames.PlayMaker;
using PrideLor.Client.Logic.Room;

/// <summary>
/// BeginTime and EndTime are round numbers, which the match turns into seconds.
/// </summary>
public class CTranditionShowTime
{
    public int BeginTime;
    public int EndTime;
}

public class CTranditionalStageInfo : CMatchStageInfo
{
    protected List<CTranditionShowTime> showTimeList = new List<CTranditionShowTime>();
    protected Dictionary<int, TranditionalRoundInfo> RoundInfo = new Dictionary<int, TranditionalRoundInfo>();

    public List<CTranditionShowTime> ShowTimeList
    {
        get { return showTimeList; }
    }

    public Dictionary<int, TranditionalRoundInfo> RoundInfoMap
    {
        get { return RoundInfo; }
    }

    /// <summary>
    /// Returns null for a round with no entry.
    /// </summary>
    public TranditionalRoundInfo GetRoundInfoByIndex(int nIndex)
    {
        TranditionalRoundInfo info = null;
        RoundInfo.TryGetValue(nIndex, out info);
        return info;
    }

    /// <summary>
    /// Appends to the existing collections. A second call on the same instance makes Dictionary.Add
    /// throw on keys already present. With no stage data, nothing changes.
    /// </summary>
    public override void ParseStageInfo()
    {
        TranditionalStagePropData nowStageData = RoomUtil.GetStagePropData<TranditionalStagePropData>();
        if (nowStageData != null)
        {
            mKSpeed = nowStageData.KSpeed;
            foreach (CTranditionShowTime item in nowStageData.LshowTimeList)
            {
                showTimeList.Add(item);
            }
            foreach (KeyValuePair<int, TranditionalRoundInfo> item in nowStageData.RoundInfo)
            {
                RoundInfo.Add(item.Key, item.Value);
            }
        }
    }
}

public class TranditionalRoundInfo
{
    public List<TranditionalSubNote[]> BallList = new List<TranditionalSubNote[]>();
}

public class TranditionalSubNote
{
    public bool Double;
    public int[] Position = new int[2];
}
