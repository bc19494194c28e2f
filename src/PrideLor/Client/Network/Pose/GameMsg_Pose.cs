/*
 * Defines the pose unlock messages: the client's request carrying one pose id, the server's reply
 * with a result byte and that id, and the server's full list of unlocked poses. Each class gives
 * its message type to the GameMsgBase constructor and keeps encode and decode in the same field
 * order, so the two must change together. Each CreateMsg returns an empty instance that doDecode
 * then fills.
 */
namespace PrideLor.Client.Network.Pose
{
    /// <summary>
    /// Asks to unlock a pose by paying its required items.
    /// </summary>
    public class GameMsg_C2S_UnlockPose : GameMsgBase
    {
        /// <summary>
        /// The only body byte of the request.
        /// </summary>
        public byte m_PoseId;

        public GameMsg_C2S_UnlockPose() : base(GameMsgType.MSG_C2S_UnlockPose)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_PoseId);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_PoseId = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_UnlockPose();
        }
    }

    /// <summary>
    /// Answer to GameMsg_C2S_UnlockPose: a result byte (0 is success) and the pose id.
    /// </summary>
    public class GameMsg_S2C_UnlockPoseRes : GameMsgBase
    {
        public byte m_nResult;
        public byte m_PoseId;

        public GameMsg_S2C_UnlockPoseRes() : base(GameMsgType.MSG_S2C_UnlockPoseRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The result byte comes before the pose id, and doDecode reads them in that order.
            DataOut.PutByte(m_nResult);
            DataOut.PutByte(m_PoseId);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetByte();
            m_PoseId = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UnlockPoseRes();
        }
    }

    /// <summary>
    /// The whole list of poses the own role has unlocked, in UnLockPoseInfo layout.
    /// </summary>
    public class GameMsg_S2C_UpdateUnlockedPose : GameMsgBase
    {
        public UnLockPoseInfo m_Info = new UnLockPoseInfo();

        public GameMsg_S2C_UpdateUnlockedPose() : base(GameMsgType.MSG_S2C_UpdateUnlockedPose)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // A null array is sent as count 0 with no bytes, so encoding never dereferences null;
            // for {3, 7} the body is ushort 2, then 3, then 7.
            byte[] arr = m_Info.m_UnlockedPoseArr ?? new byte[0];
            DataOut.PutUShort((ushort)arr.Length);
            for (int i = 0; i < arr.Length; i++)
            {
                DataOut.PutByte(arr[i]);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Reading is handed to m_Info's own doDecode, which must take the ushort count and the
            // per-pose bytes that doEncode writes.
            m_Info.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateUnlockedPose();
        }
    }
}
