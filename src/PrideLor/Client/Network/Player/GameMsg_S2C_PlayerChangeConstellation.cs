/*
 * Defines client requests and matching server replies for changing the player's birth date and
 * constellation and for replacing or levelling up a clothing effect. Each C2S class only overrides
 * doEncode, writing its public fields in a fixed order. Each S2C class overrides doDecode and
 * exposes a static CreateMsg that returns a blank instance to be filled. Reads and writes must
 * keep the exact field order the server uses, since nothing marks where one field ends and the
 * next begins.
 */
using System;
using UnityEngine;

namespace PrideLor.Client.Network.Player
{
	public class GameMsg_C2S_ChangeConstellation : GameMsgBase
	{
		public string m_szYear;
		public string m_szMonth;
		public string m_szDay;
		
		public GameMsg_C2S_ChangeConstellation() : base(GameMsgType.MSG_C2S_ChangeConstellation)
		{
			m_szYear = String.Empty;
			m_szMonth = String.Empty;
			m_szDay = String.Empty;
		}
		
		/// <summary>
		/// Sends year, month and day as three strings, in that order.
		/// </summary>
		public override bool  doEncode(NetWriteBuffer DataOut)  
		{
        	DataOut.PutString(m_szYear);
        	DataOut.PutString(m_szMonth);
        	DataOut.PutString(m_szDay);
        	return true;
        }
	}
	
	public class GameMsg_S2C_ChangeConstellationRes : GameMsgBase
	{
		/// <summary>
		/// Success is the only named value, with underlying byte 0, matching the m_nRes byte.
		/// </summary>
		public enum ChangeConstellationResault : byte
		{
			Success = 0,
		}

		public byte m_nRes;
		public string m_birthday;
		public byte m_constellation;
		
		public GameMsg_S2C_ChangeConstellationRes() : base(GameMsgType.MSG_S2C_ChangeConstellationRes)
		{
            m_nRes = 0;
            m_birthday = String.Empty;
            m_constellation = 0;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_ChangeConstellationRes();
		}
		
		/// <summary>
		/// Reads the result byte, then the prefixed birthday string, then the constellation byte;
		/// any change to this order misreads every field after it.
		/// </summary>
		public override bool  doDecode(NetReadBuffer DataIn)  
		{
			m_nRes = DataIn.GetByte();
        	m_birthday = DataIn.GetPerfixString();
        	m_constellation = DataIn.GetByte();
            return true;
        }
	}

    public class GameMsg_C2S_ReplaceClothEffect: GameMsgBase
    {
        public ushort m_nClothColumn;
        public ushort m_nClothSlot;
        public uint m_nEffectId;

        public GameMsg_C2S_ReplaceClothEffect() : base(GameMsgType.MSG_C2S_ReplaceClothEffect)
        {
        }

        /// <summary>
        /// Writes the column, then the slot, as 16-bit values, followed by the 32-bit effect id.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nClothColumn);
            DataOut.PutUShort(m_nClothSlot);
            DataOut.PutUInt(m_nEffectId);
            return true;
        }
    }

    public class GameMsg_S2C_ReplaceClothEffectResult : GameMsgBase
    {
        public GameMsg_S2C_ReplaceClothEffectResult() : base(GameMsgType.MSG_S2C_ReplaceClothEffectResult)
        {
        }

        /// <summary>
        /// This reply has no payload, so decoding reads nothing and always reports success.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ReplaceClothEffectResult();
        }
    }

    public class GameMsg_S2C_ReplaceClothEffectFail : GameMsgBase
    {
        public int m_nError;

        public GameMsg_S2C_ReplaceClothEffectFail() : base(GameMsgType.MSG_S2C_ReplaceClothEffectFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The failure reason arrives as a single 32-bit integer.
            m_nError = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ReplaceClothEffectFail();
        }
    }

    public class GameMsg_C2S_LevelUpEffect : GameMsgBase
    {
        public ushort m_nColumn;
        public ushort m_nSlot;
        public GameMsg_C2S_LevelUpEffect() : base(GameMsgType.MSG_C2S_LevelUpEffect)
        {
        }

        /// <summary>
        /// Writes only the column and slot, in that order, with no effect id.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nColumn);
            DataOut.PutUShort(m_nSlot);
            return true;
        }
    }

}
