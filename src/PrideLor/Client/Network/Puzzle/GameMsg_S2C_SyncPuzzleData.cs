/*
 * Carries the puzzle messages. The server sync message decodes help text and then a list of
 * puzzles, and each puzzle decodes its names, reward items, piece states and money from the same
 * buffer in sequence. The client fill request encodes a puzzle ID, a piece index and a flag. The
 * server answers with a success message carrying the puzzle, the piece and a completion time, or a
 * failure message holding one error byte. Every reader and writer must follow the wire order
 * exactly, because each read advances the shared buffer.
 */
using System.Collections.Generic;
namespace PrideLor.Client.Network.Puzzle
{
    public class PuzzleInfo
    {
        public int m_PuzzleID;
        public string m_PuzzleName = string.Empty;
        public string m_TextureName = string.Empty;

        public RewardItemElem m_NormalItem;
        public RewardItemElem m_SpecialItem;
        public int m_CompleteTime;
        public List<byte> m_PieceState = new List<byte>();
        public List<RewardItemElem> m_Reward = new List<RewardItemElem>();
        public int m_Money;
        /// <summary>
        /// Consumes one whole puzzle record, so the caller's next read starts at the following
        /// record; the two reward items decode themselves in place between the names and the
        /// completion time.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_PuzzleID = DataIn.GetInt();
            m_PuzzleName = DataIn.GetPerfixString();
            m_TextureName = DataIn.GetPerfixString();

            m_NormalItem = new RewardItemElem();
            m_NormalItem.doDecode(DataIn);

            m_SpecialItem = new RewardItemElem();
            m_SpecialItem.doDecode(DataIn);

            m_CompleteTime = DataIn.GetInt();
            // With a count of 9, the next nine bytes are appended as piece states in order; the
            // list is appended to, not replaced.
            ushort pieceCount = DataIn.GetUShort();
            for (int i = 0; i < pieceCount; i++ )
            {
                byte state = DataIn.GetByte();
                m_PieceState.Add(state);
            }

            ushort rewardcount = DataIn.GetUShort();
            for (int i = 0; i < rewardcount; i++)
            {
                RewardItemElem rewardItem = new RewardItemElem();
                rewardItem.doDecode(DataIn);
                m_Reward.Add(rewardItem);
            }

            // Money comes after the variable-length reward list, so its position depends on the
            // reward count read above.
            m_Money = DataIn.GetInt();
        }
    }

    public class GameMsg_S2C_SyncPuzzleData : GameMsgBase
    {
        public string m_HelpTitle = string.Empty;
        public string m_HelpContent = string.Empty;
        public List<PuzzleInfo> m_PuzzleList = new List<PuzzleInfo>();

        public GameMsg_S2C_SyncPuzzleData()
            : base((ushort)GameMsgType.MSG_S2C_SyncPuzzleData)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_HelpTitle = DataIn.GetPerfixString();
            m_HelpContent = DataIn.GetPerfixString();
            // Each PuzzleInfo consumes its full record, so puzzles are read back to back; a count
            // of 0 leaves the list empty.
            ushort puzzleCount = DataIn.GetUShort();
            for (int i = 0; i < puzzleCount; i++)
            {
                PuzzleInfo info = new PuzzleInfo();
                info.doDecode(DataIn);
                m_PuzzleList.Add(info);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncPuzzleData();
        }
    }

	public class GameMsg_C2S_FillPuzzle : GameMsgBase
    {
        public int m_PuzzleID;
        public int m_PieceIndex;
        public bool m_IsUniversal;
        public GameMsg_C2S_FillPuzzle()
            : base((ushort)GameMsgType.MSG_C2S_FillPuzzle)
        {
        }
		
		/// <summary>
		/// Body order is puzzle ID, piece index, then the universal flag.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
		{
            DataOut.PutInt(m_PuzzleID);
            DataOut.PutInt(m_PieceIndex);
            DataOut.PutBool(m_IsUniversal);
			return true;
		}
	}
	
	public class GameMsg_S2C_FillPuzzleSuc : GameMsgBase
    {
		public int m_PuzzleID;
        public int m_PieceIndex;
        public int m_CompleteTime;
        public GameMsg_S2C_FillPuzzleSuc()
			: base((ushort)GameMsgType.MSG_S2C_FillPuzzleSuc)
		{
		}
		
		/// <summary>
		/// Reads the puzzle ID and piece index the fill applied to, then the completion time.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_PuzzleID = DataIn.GetInt();
            m_PieceIndex = DataIn.GetInt();
            m_CompleteTime = DataIn.GetInt();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_FillPuzzleSuc();
		}
	}
	
	public class GameMsg_S2C_FillPuzzleFail : GameMsgBase
    {
		public byte m_ErrorType;
        public GameMsg_S2C_FillPuzzleFail()
			: base((ushort)GameMsgType.MSG_S2C_FillPuzzleFail)
		{
		}
		
		public override bool doDecode(NetReadBuffer DataIn)
		{
            m_ErrorType = DataIn.GetByte();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_FillPuzzleFail();
		}
	}
}
