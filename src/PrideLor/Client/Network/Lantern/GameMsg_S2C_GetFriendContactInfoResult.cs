/*
 * Decodes the list of friends that can be invited: a 16-bit count followed by that many
 * LanternVitFriendInfo records, each reading its own fields from the same buffer.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
    //获取可邀请好友信息
    public class GameMsg_S2C_GetFriendContactInfoResult : GameMsgBase
    {
        public GameMsg_S2C_GetFriendContactInfoResult()
            : base(GameMsgType.MSG_S2C_GetFriendContactInfoResult)
        { }

        public List<LanternVitFriendInfo> m_FriendList = new List<LanternVitFriendInfo>();

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A null buffer returns false before anything is read.
            if (DataIn == null)
                return false;
            LanternVitFriendInfo friendInfoTmp = null;
            // With a count of zero the list stays empty; entries are appended, so each message
            // expects a fresh instance such as the one from CreateMsg.
            ushort nCount = DataIn.GetUShort();
            for(int i = 0; i < nCount; ++i)
            {
                friendInfoTmp = new LanternVitFriendInfo();
                friendInfoTmp.doDecode(DataIn);
                if (friendInfoTmp != null)
                {
                    m_FriendList.Add(friendInfoTmp);
                }
            }
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFriendContactInfoResult();
        }
    }

}
