namespace PrideLor.Client.Network.Player
{
    /// <summary>
    /// The main player's move in a walkable scene: facing, direction on the ground plane and
    /// position.
    /// </summary>
    public class GameMsg_C2S_PlayerMoveTo : GameMsgBase
    {
        public byte m_SceneId;
        public float m_fOrient;
        public float m_fDirectionX;
        public float m_fDirectionZ;
        public float m_fPosX;
        public float m_fPosY;
        public float m_fPosZ;

        public GameMsg_C2S_PlayerMoveTo() : base(GameMsgType.MSG_C2S_PlayerMoveTo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_SceneId);
            DataOut.PutFloat(m_fOrient);
            DataOut.PutFloat(m_fDirectionX);
            DataOut.PutFloat(m_fDirectionZ);
            DataOut.PutFloat(m_fPosX);
            DataOut.PutFloat(m_fPosY);
            DataOut.PutFloat(m_fPosZ);
            return true;
        }
    }

    /// <summary>
    /// Another role's move in the same scene, in the layout of the request plus the role.
    /// A zero direction means the role stopped at the position.
    /// </summary>
    public class GameMsg_S2C_PlayerMoveTo : GameMsgBase
    {
        public uint m_nRoleID;
        public byte m_nSceneID;
        public float m_fOrient;
        public float m_fDirectionX;
        public float m_fDirectionZ;
        public float m_fPosX;
        public float m_fPosY;
        public float m_fPosZ;

        public GameMsg_S2C_PlayerMoveTo() : base(GameMsgType.MSG_S2C_PlayerMoveTo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_nSceneID = DataIn.GetByte();
            m_fOrient = DataIn.GetFloat();
            m_fDirectionX = DataIn.GetFloat();
            m_fDirectionZ = DataIn.GetFloat();
            m_fPosX = DataIn.GetFloat();
            m_fPosY = DataIn.GetFloat();
            m_fPosZ = DataIn.GetFloat();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PlayerMoveTo();
        }
    }

    /// <summary>
    /// The main player switches between walking and flying (PlayerMoveType) in a scene.
    /// </summary>
    public class GameMsg_C2S_PlayerMoveType : GameMsgBase
    {
        public ushort m_nSceneID;
        public byte m_nMoveType;

        public GameMsg_C2S_PlayerMoveType() : base(GameMsgType.MSG_C2S_PlayerMoveType)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nSceneID);
            DataOut.PutByte(m_nMoveType);
            return true;
        }
    }

    /// <summary>
    /// A role in the scene switched between walking and flying.
    /// </summary>
    public class GameMsg_S2C_PlayerMoveType : GameMsgBase
    {
        public uint m_nRoleID;
        public ushort m_nSceneID;
        public byte m_nMoveType;

        public GameMsg_S2C_PlayerMoveType() : base(GameMsgType.MSG_S2C_PlayerMoveType)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_nSceneID = DataIn.GetUShort();
            m_nMoveType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PlayerMoveType();
        }
    }
}
