/*
 * Incoming incubator level-up result: doDecode reads one error-code byte and returns false only on
 * a null buffer, and CreateMsg returns an instance whose code stays 0 until decoded.
 */
namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_S2C_PetIncubatorLevelUpRes : GameMsgBase
    {
        //InComing
        public byte m_nErrorCode = 0;

        //OutGoing
        public GameMsg_S2C_PetIncubatorLevelUpRes()
            : base(GameMsgType.MSG_S2C_Pet_IncubatorLevelUpRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn == null)
            {
                return false;
            }
            m_nErrorCode = DataIn.GetByte();

            return true;
        }

        public static GameMsg_S2C_PetIncubatorLevelUpRes CreateMsg()
        {
            return new GameMsg_S2C_PetIncubatorLevelUpRes();
        }
    }
}
