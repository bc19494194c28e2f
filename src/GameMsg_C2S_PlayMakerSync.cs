/*
 * Client-to-server PlayMaker sync message whose payload is written entirely by the attached
 * PlayMakerNetWorkData, so it must be set before encoding.
 */
using PrideLor.Client.Network;
using UnityEngine;


/// <summary>
///  C-->S PlayMaker状态机同步包
/// </summary>
public class GameMsg_C2S_PlayMakerSync : GameMsgBase
{
    public PlayMakerNetWorkData m_PlayMakerData;
    public GameMsg_C2S_PlayMakerSync()
        : base(GameMsgType.MSG_C2S_PlayMakerSync)
    {

    }
    public override bool doEncode(NetWriteBuffer DataOut)
    {
        m_PlayMakerData.DoEncode(DataOut);
        return true;
    }
}
