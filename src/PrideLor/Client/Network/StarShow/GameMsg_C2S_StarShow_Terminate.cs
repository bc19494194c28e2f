/*
 * Encodes one unsigned 32-bit friend ID under the Terminate message type, and the body has no
 * other fields.
 */
namespace PrideLor.Client.Network.StarShow
{
	public class GameMsg_C2S_StarShow_Terminate : GameMsgBase
	{
		public uint m_FriendId;
		public GameMsg_C2S_StarShow_Terminate()
			: base(GameMsgType.MSG_C2S_StarShow_Terminate)
		{
		}
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(this.m_FriendId);
			return true;
		}
	}
}
