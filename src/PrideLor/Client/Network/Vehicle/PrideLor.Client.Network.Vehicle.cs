/*
 * Handles the carpool-vehicle invitation exchange. An incoming message decodes which vehicle the
 * player is invited onto, by whom and in which scene. The outgoing reply sends those ids back
 * behind an accept flag, and a result message decodes a single error code. Server messages decode
 * and offer a CreateMsg factory, while the client message only encodes.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Vehicle
{
	public class GameMsg_S2C_ReceiveCarpoolVehicle : GameMsgBase {

		public uint m_nVehicleID;
		public uint m_nInviterID;
		public string m_strInviterName = string.Empty;
		public ushort m_nSceneID;
		
		public GameMsg_S2C_ReceiveCarpoolVehicle() : base(GameMsgType.MSG_S2C_ReceiveCarpoolVehicle)
		{
		}

		/// <summary>
		/// Each Get call advances the shared buffer, so the fields must be read in exactly this
		/// order and width: uint, uint, string, ushort.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nVehicleID = DataIn.GetUInt();
			m_nInviterID = DataIn.GetUInt();
			m_strInviterName = DataIn.GetPerfixString();
			m_nSceneID = DataIn.GetUShort();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_ReceiveCarpoolVehicle();
		}
	}

	public class GameMsg_C2S_ReplyCarpoolVehicle : GameMsgBase {

		public bool m_bAccept;
		public uint m_nVehicleID;
		public uint m_nInviterID;
		public ushort m_nSceneID;
		
		public GameMsg_C2S_ReplyCarpoolVehicle() : base(GameMsgType.MSG_C2S_ReplyCarpoolVehicle)
		{
		}

		/// <summary>
		/// The accept flag goes first, and the three ids follow in the same order the invitation
		/// decoded them, minus the inviter name.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutBool(m_bAccept);
			DataOut.PutUInt(m_nVehicleID);
			DataOut.PutUInt(m_nInviterID);
			DataOut.PutUShort(m_nSceneID);
			return true;
		}
	}

	public class GameMsg_S2C_ReplyCarpoolVehicleRes : GameMsgBase {

		public ushort m_nErrorType;
		
		public GameMsg_S2C_ReplyCarpoolVehicleRes() : base(GameMsgType.MSG_S2C_ReplyCarpoolVehicleRes)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nErrorType = DataIn.GetUShort();
			return true;
		}
		
		/// <summary>
		/// Returns an empty instance whose doDecode fills m_nErrorType.
		/// </summary>
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_ReplyCarpoolVehicleRes();
		}
	}

}
