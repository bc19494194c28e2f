/*
 * Incoming egg-opening result: doDecode reads the error byte, the unsigned short pet type and then
 * a prefixed default name, in that order.
 */
namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_S2C_PetOpenEggRes : GameMsgBase
    {
        //InComing
        public byte m_nErrorCode = 0;
        public ushort m_nPetTypeID = 0;
        /// <summary>
        /// Starts as null, unlike the other string fields in this namespace, and stays null if
        /// doDecode never runs or stops on a null buffer.
        /// </summary>
        public string m_strPetDefaultName = null;

        //OutGoing
        
        public GameMsg_S2C_PetOpenEggRes()
            : base(GameMsgType.MSG_S2C_Pet_OpenEggRes)
        {
        }


        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn == null)
            {
                return false;
            }

            m_nErrorCode = DataIn.GetByte();
            m_nPetTypeID = DataIn.GetUShort();
            m_strPetDefaultName = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsg_S2C_PetOpenEggRes CreateMsg()
        {
            return new GameMsg_S2C_PetOpenEggRes();
        }
    }
}
