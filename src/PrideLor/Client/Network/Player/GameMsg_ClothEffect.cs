/*
 * Message classes for cloth effects: level-up success and failure, the handbook and colour
 * progress of a suit, and the list of effect suits with their powers. Each class writes and reads
 * its fields in the same order, and its static CreateMsg returns a fresh instance. The two
 * progress messages and the suit list hand decoding to ClothEffectHandbookProgress,
 * ClothEffectSevenColorProgress and PlayerClothEffectSuit. Their doEncode writes the same fields
 * inline, so a layout change must touch both places.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Player
{
    /// <summary>
    /// Success of a level-up request: the cloth at column and slot now carries m_EffectId.
    /// </summary>
    public class GameMsg_S2C_LevelUpEffectResult : GameMsgBase
    {
        public ushort m_nColumn;
        public ushort m_nSlot;
        public uint m_EffectId;

        public GameMsg_S2C_LevelUpEffectResult() : base(GameMsgType.MSG_S2C_LevelUpEffectResult)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // A two-byte column, a two-byte slot, then the four-byte effect id. That is eight
            // bytes in all, read back in the same order by doDecode.
            DataOut.PutUShort(m_nColumn);
            DataOut.PutUShort(m_nSlot);
            DataOut.PutUInt(m_EffectId);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nColumn = DataIn.GetUShort();
            m_nSlot = DataIn.GetUShort();
            m_EffectId = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_LevelUpEffectResult();
        }
    }

    /// <summary>
    /// Failure of a level-up request, with the same 4-byte error code as the replace failure.
    /// </summary>
    public class GameMsg_S2C_LevelUpEffectFail : GameMsgBase
    {
        public int m_nError;

        public GameMsg_S2C_LevelUpEffectFail() : base(GameMsgType.MSG_S2C_LevelUpEffectFail)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nError);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Signed four bytes, in the same order and width that doEncode writes.
            m_nError = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_LevelUpEffectFail();
        }
    }

    /// <summary>
    /// The own role's new handbook progress of one suit, in ClothEffectHandbookProgress layout.
    /// </summary>
    public class GameMsg_S2C_RefreshClothEffectHandbookProgress : GameMsgBase
    {
        public ClothEffectHandbookProgress m_Progress = new ClothEffectHandbookProgress();

        public GameMsg_S2C_RefreshClothEffectHandbookProgress() : base(GameMsgType.MSG_S2C_RefreshClothEffectHandbookProgress)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The suit id goes out as two bytes, followed by the four-byte completion progress.
            DataOut.PutUShort((ushort)m_Progress.m_SuitID);
            DataOut.PutUInt(m_Progress.m_CompleteProgress);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The progress object reads its own fields. This method reports success whatever that
            // call does.
            m_Progress.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshClothEffectHandbookProgress();
        }
    }

    /// <summary>
    /// The own role's colour progress of one suit, in ClothEffectSevenColorProgress layout.
    /// </summary>
    public class GameMsg_S2C_RefreshSevenColorProgress : GameMsgBase
    {
        public ClothEffectSevenColorProgress m_Progress = new ClothEffectSevenColorProgress();

        public GameMsg_S2C_RefreshSevenColorProgress() : base(GameMsgType.MSG_S2C_RefreshSevenColorProgress)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_Progress.m_SuitId);
            // A two-byte count of colour entries, then for each entry a one-byte colour type and a
            // two-byte value. A suit with two colours gives 2 + 2 + 2×3 = 10 bytes.
            DataOut.PutUShort((ushort)m_Progress.mDicColorProcess.Count);
            foreach (KeyValuePair<ClothEffectSevenColorType, ushort> pair in m_Progress.mDicColorProcess)
            {
                DataOut.PutByte((byte)pair.Key);
                DataOut.PutUShort(pair.Value);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Progress.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshSevenColorProgress();
        }
    }

    /// <summary>
    /// The effect suits the own role has, each with its transform and the powers it grants.
    /// </summary>
    public class GameMsg_S2C_SyncClothEffectTransformInfo : GameMsgBase
    {
        public List<PlayerClothEffectSuit> m_ListSuit = new List<PlayerClothEffectSuit>();

        public GameMsg_S2C_SyncClothEffectTransformInfo() : base(GameMsgType.MSG_S2C_SyncClothEffectTransformInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The body starts with a two-byte suit count. Each suit then has its four-byte
            // transform id, a two-byte power count and four bytes per power, so one suit with
            // three powers makes 2 + 4 + 2 + 12 = 20 bytes.
            DataOut.PutUShort((ushort)m_ListSuit.Count);
            for (int i = 0; i < m_ListSuit.Count; ++i)
            {
                DataOut.PutUInt(m_ListSuit[i].m_ClothEffectTransformID);
                DataOut.PutUShort((ushort)m_ListSuit[i].m_ListPowerID.Count);
                for (int j = 0; j < m_ListSuit[i].m_ListPowerID.Count; ++j)
                {
                    DataOut.PutUInt(m_ListSuit[i].m_ListPowerID[j]);
                }
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Cleared first, so decoding into a reused message does not append to earlier suits.
            m_ListSuit.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                // A new object for each entry, so list elements never share state.
                PlayerClothEffectSuit suit = new PlayerClothEffectSuit();
                suit.doDecode(DataIn);
                m_ListSuit.Add(suit);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncClothEffectTransformInfo();
        }
    }
}
