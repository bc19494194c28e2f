/*
 * Incoming incubation-room state: doDecode fills the error code, incubator level, incubating flag,
 * egg type and last-time value from the buffer, and CreateMsg supplies a fresh instance with
 * default values.
 */
namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_S2C_PetEnterIncubationRoomRes : GameMsgBase
    {
        //InComing
        public byte m_nErrorCode = 0;
        public bool m_isIncubating = false;
        public uint m_nEggTypeID = 0;
        public ushort m_nIncubatorLevel = 0;
        public uint m_nLastTime = 0;

        //OutGoing

        public GameMsg_S2C_PetEnterIncubationRoomRes()
            : base(GameMsgType.MSG_S2C_Pet_EnterIncubationRoomRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn == null)
            {
                return false;
            }

            m_nErrorCode = DataIn.GetByte();
            // The level is read before the incubating flag, unlike the declaration order; these
            // reads must match the sender's order or every later value is misread.
            m_nIncubatorLevel = DataIn.GetUShort();
            m_isIncubating = DataIn.GetBool();
            m_nEggTypeID = DataIn.GetUInt();
            m_nLastTime = DataIn.GetUInt();

            return true;
        }


        public static GameMsg_S2C_PetEnterIncubationRoomRes CreateMsg()
        {
            return new GameMsg_S2C_PetEnterIncubationRoomRes();
        }
    }
}
