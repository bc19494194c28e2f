/*
 * Builds the client request to join a show room. The caller sets the room type and room ID first,
 * and doEncode writes the type byte before the ID uint, the order the receiver must read.
 */
namespace PrideLor.Client.Network.CatWalk
{
    /// <summary>
    /// 尝试进入秀场房间
    /// </summary>
    public class GameMsg_C2S_GroupAmuse_TryEnterRoom : GameMsgBase
    {
        /// <summary>
		/// 房间类型
		/// </summary>
		public byte m_nRoomType;

		/// <summary>
		/// 尝试进入的的房间ID
		/// </summary>
		public uint m_nRoomID;

        public GameMsg_C2S_GroupAmuse_TryEnterRoom() : base(GameMsgType.MSG_C2S_GroupAmuse_TryEnterRoom)
        {

        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRoomType);
            DataOut.PutUInt(m_nRoomID);
            return true;
        }
    }
}
