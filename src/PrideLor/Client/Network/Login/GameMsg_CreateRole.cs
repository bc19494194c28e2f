/*
 * Defines the role-creation request and its two server replies, success and failure. Each class's
 * doEncode and doDecode use the same field order, with strings written by PutString and read back
 * by GetPerfixString, so a change on one side must be matched on the other. The success reply
 * collects named data blocks into a dictionary that GetPacketBuffer then serves to the modules
 * reading them. Only the two replies have static CreateMsg factories, which produce empty
 * instances for doDecode to fill.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Login
{
    public class GameMsg_C2S_CreateRole : GameMsgBase
    {
        public string m_strName = string.Empty;
        public string m_strSignature = string.Empty;
        /// <summary>
        /// Goes on the wire as one byte cast from Sex_Type, so decoding casts any arriving byte
        /// back, including values with no named member.
        /// </summary>
        public Sex_Type m_nSex;
        public byte m_nSkin;
        /// <summary>
        /// The birth date travels as three separate prefixed strings for year, month and day, not
        /// as numbers.
        /// </summary>
        public string m_strYear = string.Empty;
        public string m_strMon = string.Empty;
        public string m_strDay = string.Empty;

        public GameMsg_C2S_CreateRole()
            : base(GameMsgType.MSG_C2S_CreateRole)
        {
        }

        /// <summary>
        /// Wire order: name, signature, sex byte, skin byte, year, month, day. doDecode reads the
        /// same order, and both return true without checking anything.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strName);
            DataOut.PutString(m_strSignature);
            DataOut.PutByte((byte)m_nSex);
            DataOut.PutByte(m_nSkin);
            DataOut.PutString(m_strYear);
            DataOut.PutString(m_strMon);
            DataOut.PutString(m_strDay);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strName = DataIn.GetPerfixString();
            m_strSignature = DataIn.GetPerfixString();
            m_nSex = (Sex_Type)DataIn.GetByte();
            m_nSkin = DataIn.GetByte();
            m_strYear = DataIn.GetPerfixString();
            m_strMon = DataIn.GetPerfixString();
            m_strDay = DataIn.GetPerfixString();
            return true;
        }
    }

    /// <summary>
    /// The role's whole state on entering the world: the payment string ("account_server") and
    /// named data blocks, each read by the module that owns it through GetPacketBuffer. Body:
    /// payment string, ushort block count, then per block its name and its bytes.
    /// </summary>
    public class GameMsg_S2C_CreateRoleSuc : GameMsgBase
    {
        public string m_strPayment = string.Empty;
        public Dictionary<string, byte[]> m_Packets = new Dictionary<string, byte[]>();

        public GameMsg_S2C_CreateRoleSuc()
            : base(GameMsgType.MSG_S2C_CreateRoleSuc)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CreateRoleSuc();
        }

        /// <summary>
        /// A reader over the named block; an empty one when the server sent no such block.
        /// </summary>
        public NetReadBuffer GetPacketBuffer(string name)
        {
            byte[] data;
            // A missing name yields a zero-length array, so callers always get a reader and never
            // null.
            if (!m_Packets.TryGetValue(name, out data))
            {
                data = new byte[0];
            }
            return new NetReadBuffer(data);
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strPayment);
            // The block count is written as a ushort, so the dictionary must hold at most 65535
            // entries for the body to read back correctly.
            DataOut.PutUShort((ushort)m_Packets.Count);
            foreach (KeyValuePair<string, byte[]> packet in m_Packets)
            {
                DataOut.PutString(packet.Key);
                // PutFixLenBytes here pairs with GetFixLenBytes in doDecode. Name and bytes must
                // stay adjacent in each block.
                DataOut.PutFixLenBytes(packet.Value);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strPayment = DataIn.GetPerfixString();
            ushort count = DataIn.GetUShort();
            // The loop stops at the first read error instead of running on to count. Blocks
            // decoded before that point stay in m_Packets, and the method still returns true.
            for (int i = 0; i < count && !DataIn.ReadError; i++)
            {
                string name = DataIn.GetPerfixString();
                byte[] data = DataIn.GetFixLenBytes();
                // A null block is skipped, so its name is absent and GetPacketBuffer later returns
                // an empty reader for it.
                if (data != null)
                {
                    // The indexer overwrites, so a name sent twice keeps its last block.
                    m_Packets[name] = data;
                }
            }
            return true;
        }
    }

    public class GameMsg_S2C_CreateRoleFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_CreateRoleFail()
            : base(GameMsgType.MSG_S2C_CreateRoleFail)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CreateRoleFail();
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strError);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }
    }
}
