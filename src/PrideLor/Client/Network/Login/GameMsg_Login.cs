/*
 * Defines the login-phase messages: account login and its result, account registration and its
 * result, the server's prompt to create a role, and logout. Client requests are filled in field by
 * field and serialized with doEncode. Server replies come from static CreateMsg factories and are
 * filled by doDecode. In every class that overrides both methods, encode and decode walk the
 * fields in the same order, so a message round-trips only if both sides change together.
 */
namespace PrideLor.Client.Network.Login
{
    /// <summary>
    /// Login outcome codes carried by GameMsg_LoginResult.nResult.
    /// </summary>
    public enum LoginResult : byte
    {
        Result_Succeed = 0,
        Result_Failed = 1,
    }

    /// <summary>
    /// Account login: platform id and user id, token, account name and password hash, package and
    /// version bytes, phone number.
    /// </summary>
    public class GameMsg_C2S_Login : GameMsgBase
    {
        public byte m_nPID;
        /// <summary>
        /// Despite its prefix, this is a string, written with PutString directly after the platform
        /// byte.
        /// </summary>
        public string m_nPUID = string.Empty;
        public string m_strToken = string.Empty;
        public string m_strAccountName = string.Empty;
        public string m_arPwd = string.Empty;
        public byte m_PackageType;
        public byte m_nVID;
        public string m_phoneNumber = string.Empty;

        public GameMsg_C2S_Login()
            : base(GameMsgType.MSG_C2S_Login)
        {
        }

        /// <summary>
        /// Wire order: platform byte, user id, token, account name, password, package byte, version
        /// byte, phone number. doDecode must read exactly this sequence.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nPID);
            DataOut.PutString(m_nPUID);
            DataOut.PutString(m_strToken);
            DataOut.PutString(m_strAccountName);
            DataOut.PutString(m_arPwd);
            DataOut.PutByte(m_PackageType);
            DataOut.PutByte(m_nVID);
            DataOut.PutString(m_phoneNumber);
            return true;
        }

        /// <summary>
        /// Mirrors doEncode field for field. It returns true without consulting ReadError, so a
        /// short body leaves later fields as whatever GetByte and GetPerfixString return.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nPID = DataIn.GetByte();
            m_nPUID = DataIn.GetPerfixString();
            m_strToken = DataIn.GetPerfixString();
            m_strAccountName = DataIn.GetPerfixString();
            m_arPwd = DataIn.GetPerfixString();
            m_PackageType = DataIn.GetByte();
            m_nVID = DataIn.GetByte();
            m_phoneNumber = DataIn.GetPerfixString();
            return true;
        }
    }

    /// <summary>
    /// nResult is a LoginResult; m_strError is a tip key shown on failure.
    /// </summary>
    public class GameMsg_LoginResult : GameMsgBase
    {
        /// <summary>
        /// Kept as a raw byte, so it must be compared by casting with LoginResult. A byte other
        /// than 0 or 1 matches neither named result.
        /// </summary>
        public byte nResult;
        public string m_strError = string.Empty;

        public GameMsg_LoginResult()
            : base(GameMsgType.MSG_ACCOUNT_LoginResult)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_LoginResult();
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(nResult);
            DataOut.PutString(m_strError);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The result byte comes before the error string, the same order doEncode writes.
            nResult = DataIn.GetByte();
            m_strError = DataIn.GetPerfixString();
            return true;
        }
    }

    /// <summary>
    /// Account registration: package and version bytes, account name, password hash.
    /// </summary>
    public class GameMsg_C2S_CreateAccount : GameMsgBase
    {
        public byte m_PackageType;
        public byte m_nVID;
        public string m_strAccount = string.Empty;
        public string m_arPwd = string.Empty;

        public GameMsg_C2S_CreateAccount()
            : base(GameMsgType.MSG_ACCOUNT_CreateAccount)
        {
        }

        /// <summary>
        /// Unlike GameMsg_C2S_Login, the package and version bytes lead here, ahead of the account
        /// and password strings.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_PackageType);
            DataOut.PutByte(m_nVID);
            DataOut.PutString(m_strAccount);
            DataOut.PutString(m_arPwd);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_PackageType = DataIn.GetByte();
            m_nVID = DataIn.GetByte();
            m_strAccount = DataIn.GetPerfixString();
            m_arPwd = DataIn.GetPerfixString();
            return true;
        }
    }

    /// <summary>
    /// m_nRes is a CreateAccountRes (CREATE_SUCCESS = 1); m_strError is a tip key.
    /// </summary>
    public class GameMsg_S2C_CreateAccountRes : GameMsgBase
    {
        public byte m_nRes;
        public string m_strError = string.Empty;

        public GameMsg_S2C_CreateAccountRes()
            : base(GameMsgType.MSG_ACCOUNT_CreateAccountResult)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CreateAccountRes();
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRes);
            DataOut.PutString(m_strError);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The result byte is read before the tip key, matching doEncode.
            m_nRes = DataIn.GetByte();
            m_strError = DataIn.GetPerfixString();
            return true;
        }
    }

    /// <summary>
    /// Sent to a client logging in to an account without a role.
    /// </summary>
    public class GameMsg_S2C_RequireCreateRole : GameMsgBase
    {
        public string m_LoadingAD = string.Empty;

        public GameMsg_S2C_RequireCreateRole()
            : base(GameMsgType.MSG_S2C_RequireCreateRole)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequireCreateRole();
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The string is written and read whole. Nothing in this class interprets its contents.
            DataOut.PutString(m_LoadingAD);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_LoadingAD = DataIn.GetPerfixString();
            return true;
        }
    }

    /// <summary>
    /// Client logs out; the server then closes the connection.
    /// </summary>
    public class GameMsg_C2S_PlayerLogout : GameMsgBase
    {
        /// <summary>
        /// Neither doEncode nor doDecode is overridden, so whatever GameMsgBase does for these
        /// methods applies to this message.
        /// </summary>
        public GameMsg_C2S_PlayerLogout()
            : base(GameMsgType.MSG_C2S_PlayerLogout)
        {
        }
    }
}
