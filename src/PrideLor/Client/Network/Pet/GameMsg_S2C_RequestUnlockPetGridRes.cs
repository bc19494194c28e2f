/*
 * Incoming grid-unlock result: doDecode reads the error byte and then the grid count as a signed
 * int; both fields stay 0 until a decode runs.
 */
using UnityEngine;

namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_S2C_RequestUnlockPetGridRes : GameMsgBase
    {
        //InComing
        public byte m_nErrorType = 0;
        public int m_nGridCount = 0;

        //OutGoing

        public GameMsg_S2C_RequestUnlockPetGridRes()
            : base(GameMsgType.MSG_S2C_RequestUnlockPetGridRes)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            m_nGridCount = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestUnlockPetGridRes();
        }
    }
}
