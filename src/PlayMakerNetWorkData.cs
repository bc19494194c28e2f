/*
 * Holds the routing header and FSM event payload for a PlayMaker network sync, and writes both
 * into a NetWriteBuffer. DoEncode writes location, room, receiver type and specific ID. It then
 * hands off to PlayMakerFSMInfo, which appends the FSM ID, event name and a counted list of named
 * parameters. The wire layout is fixed by the order of these Put calls.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network;
using Stage.Enum;
using HutongGames.PlayMaker;
using System;

public class PlayMakerNetWorkData : NetMonoBehaviour
{
    private SenceLocationType m_locationType;

    public enum ReceiverType
    {
        None = 0,
        All = 1, // 广播场景内所有角色
        Lover = 2,  //队友
        SpecificConsignee = 3,  //特定角色
    }

    public ReceiverType m_ReceiverType = ReceiverType.All;
    private int m_Room_ID = 0;
    public PlayMakerFSMInfo m_PlayMakerData = new PlayMakerFSMInfo(0, string.Empty);

    /// <summary>
    /// Written on every encode, even when the receiver type is not SpecificConsignee.
    /// </summary>
    private UInt32 m_Specific_ID = 0; //仅在消息向特定角色广播时有用（ReceiverType==SpecificConsignee）

    public int Room_id { get { return m_Room_ID; } set { m_Room_ID = value; } }
    public uint Specific_id { get { return m_Specific_ID; } set { m_Specific_ID = value; } }
    public SenceLocationType LocationType { get { return m_locationType; } set { m_locationType = value; } }

    public virtual void DoEncode(NetWriteBuffer DataOut)
    {
        // Enums are narrowed to one byte each, so their values must fit in 0 to 255.
        DataOut.PutByte((byte)m_locationType);
        DataOut.PutInt(m_Room_ID);
        DataOut.PutByte((byte)m_ReceiverType);
        DataOut.PutUInt(m_Specific_ID); 
        m_PlayMakerData.DoEncode(DataOut);
    }
}

public class PlayMakerFSMInfo
{
    public int m_FSM_ID;
    public string m_Fsm_EventName;
    private Dictionary<string, object> m_ParamDataDic = new Dictionary<string, object>();

    public PlayMakerFSMInfo(int id, string name)
    {
        m_FSM_ID = id;
        m_Fsm_EventName = name;
    }
   
    /// <summary>
    /// 增加字典里的参数
    /// </summary>
    public void AddParamData(string dataName, object param)
    {
        // Duplicate names are ignored, so the first value added for a name is kept.
        if (!m_ParamDataDic.ContainsKey(dataName))
        {
            m_ParamDataDic.Add(dataName, param);
        }
    }

    /// <summary>
    /// Linear search that returns null both when the name is missing and when the stored value is
    /// null.
    /// </summary>
    public object GetParamData(string keyName)
    {
        foreach (KeyValuePair<string, object> item in m_ParamDataDic)
        {
            if (item.Key == keyName)
            {
                return item.Value;
            }
        }
        return null;
    }

    public void DoEncode(NetWriteBuffer DataOut)
    {
        DataOut.PutInt(m_FSM_ID);
        DataOut.PutString(m_Fsm_EventName);
        // The layout is a ushort pair count, then name/value string pairs; for example, two params
        // give a count of 2 followed by four strings.
        ushort arrLen = (ushort)m_ParamDataDic.Count;

        DataOut.PutUShort(arrLen);
        foreach (KeyValuePair<string, object> item in m_ParamDataDic)
        {
            DataOut.PutString(item.Key);
            // Values go out as ToString() text, with null sent as an empty string.
            DataOut.PutString(item.Value == null ? string.Empty : item.Value.ToString());
        }
    }
}
