/*
 * Decodes the result of giving stamina: a 16-bit count and that many successful ids, then a 16-bit
 * count and that many failed ids, all unsigned 32-bit.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
    //response
    public class GameMsg_S2C_GiveVitToFriendResult : GameMsgBase
    {
        public GameMsg_S2C_GiveVitToFriendResult()
            : base(GameMsgType.MSG_S2C_GiveVitToFriendResult)
        { }
        
        public List<uint> m_SendSucIdList = new List<uint>();
        public List<uint> m_SendFailIdList = new List<uint>();

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A null buffer returns false and leaves both lists untouched.
            if (DataIn != null)
            {
                //成功ID
                ushort nCount = DataIn.GetUShort();
                // Clearing first means a second decode on this instance replaces the lists instead
                // of adding to them.
                m_SendSucIdList.Clear();
                for(int i = 0; i < nCount; ++i)
                {
                    m_SendSucIdList.Add(DataIn.GetUInt());
                } 
                //失败ID
                ushort nFailCount = DataIn.GetUShort();
                m_SendFailIdList.Clear();
                for(int i = 0; i < nFailCount; ++i)
                {
                    m_SendFailIdList.Add(DataIn.GetUInt());
                } 
                return true;
            }
            return false;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GiveVitToFriendResult();
        }
    }
}
