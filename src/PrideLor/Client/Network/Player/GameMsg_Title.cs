/*
 * Message classes for role titles: the request to show a title, its answer, a title gained or
 * changed for the own role, and another role's shown title. Each class writes and reads the same
 * fields in one order, using fixed-size integers only, so each body has a fixed length. Each also
 * has a static CreateMsg that returns a new instance.
 */
namespace PrideLor.Client.Network.Player
{
    /// <summary>
    /// Asks to show a title; id 0 takes the shown title off.
    /// </summary>
    public class GameMsg_C2S_ChangeTitle : GameMsgBase
    {
        public uint m_nTittleID;

        public GameMsg_C2S_ChangeTitle() : base(GameMsgType.MSG_C2S_ChangeTitle)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The whole body is these four bytes.
            DataOut.PutUInt(m_nTittleID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nTittleID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_ChangeTitle();
        }
    }

    /// <summary>
    /// Answer to GameMsg_C2S_ChangeTitle: an error code (0 success) and the title now shown.
    /// </summary>
    public class GameMsg_S2C_ChangeTitleResult : GameMsgBase
    {
        public byte m_ErrorCode;
        public uint m_TitleID;

        public GameMsg_S2C_ChangeTitleResult() : base(GameMsgType.MSG_S2C_ChangeTitleResult)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // A one-byte code before the four-byte id, five bytes in all; doDecode reads them in
            // the same order.
            DataOut.PutByte(m_ErrorCode);
            DataOut.PutUInt(m_TitleID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorCode = DataIn.GetByte();
            // The id is read even when the error code is not 0. The caller decides whether to use
            // it.
            m_TitleID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeTitleResult();
        }
    }

    /// <summary>
    /// A title of the own role gained or changed: its id and seconds left (-1 permanent, 0 run out).
    /// </summary>
    public class GameMsg_S2C_SyncTitleInfo : GameMsgBase
    {
        public uint m_nTitleID;
        public int m_nDurationTime;

        public GameMsg_S2C_SyncTitleInfo() : base(GameMsgType.MSG_S2C_SyncTitleInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nTitleID);
            // Signed, so -1 can mark a permanent title; a 3600-second title goes out as 10 0E 00
            // 00.
            DataOut.PutInt(m_nDurationTime);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nTitleID = DataIn.GetUInt();
            // Read as signed, so the -1 written by doEncode comes back as -1 rather than a large
            // unsigned value.
            m_nDurationTime = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncTitleInfo();
        }
    }

    /// <summary>
    /// Another role changed its shown title: role id and title id.
    /// </summary>
    public class GameMsg_S2C_SyncTitleToOthers : GameMsgBase
    {
        public uint m_nRoleID;
        public uint m_nTitleID;

        public GameMsg_S2C_SyncTitleToOthers() : base(GameMsgType.MSG_S2C_SyncTitleToOthers)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Role id first, then title id: eight bytes, which doDecode reads back in this order.
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutUInt(m_nTitleID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_nTitleID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncTitleToOthers();
        }
    }
}
