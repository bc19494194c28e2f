/*
 * Decodes the result of accepting gifts: a 16-bit count of successful ids, then a 16-bit count of
 * failed entries, each an id paired with a 16-bit value.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
    //response
    public class GameMsg_S2C_GetVitFromFrined : GameMsgBase
    {
        public GameMsg_S2C_GetVitFromFrined()
            : base(GameMsgType.MSG_S2C_GetVitFromFrinedResult)
        { }
        
        public List<uint> m_AcceptSucIdList = new List<uint>();
        public Dictionary<uint, ushort> m_AcceptFailIdDic = new Dictionary<uint, ushort>();

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                //成功的Id
                ushort nCount = DataIn.GetUShort();
                // Both collections are cleared before filling, so decoding the same instance again
                // replaces its contents rather than appending.
                m_AcceptSucIdList.Clear();
                for (int i = 0; i < nCount; ++i)
                {
                    m_AcceptSucIdList.Add(DataIn.GetUInt());
                }
                //失败的ID
                ushort nFailCount = DataIn.GetUShort();
                m_AcceptFailIdDic.Clear();
                for (int i = 0; i < nFailCount; ++i)
                {
                    // C# evaluates arguments left to right, so the id is read before its 16-bit
                    // value; a repeated id makes Dictionary.Add throw.
                    m_AcceptFailIdDic.Add(DataIn.GetUInt(), DataIn.GetUShort());
                }
                return true;
            }
            return false;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetVitFromFrined();
        }
    }
}
