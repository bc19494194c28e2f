using System.Collections.Generic;

namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// Invites players into the room (from the friends or the random list).
    /// </summary>
    public class GameMsg_C2S_InvitePlayer : GameMsgBase
    {
        public byte mInviteType;
        public List<uint> mInviteList = new List<uint>();

        public GameMsg_C2S_InvitePlayer() : base(GameMsgType.MSG_C2S_InvitePlayer)
        {
        }

        /// <summary>
        /// Wire order: invite type, a ushort count and the role ids.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(mInviteType);
            DataOut.PutUShort((ushort)mInviteList.Count);
            for (int i = 0; i < mInviteList.Count; ++i)
            {
                DataOut.PutUInt(mInviteList[i]);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            mInviteType = DataIn.GetByte();
            mInviteList.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                mInviteList.Add(DataIn.GetUInt());
            }
            return true;
        }
    }
}
