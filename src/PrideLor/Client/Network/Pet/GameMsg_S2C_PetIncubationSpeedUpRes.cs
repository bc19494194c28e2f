/*
 * Incoming speed-up result holding a single error-code byte; doDecode reads it unless the buffer
 * is null, in which case it returns false and leaves the code at 0.
 */
namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_S2C_PetIncubationSpeedUpRes : GameMsgBase
    {
        //InComing
        public byte m_nErrorCode = 0;

        //OutGoing
        
        public GameMsg_S2C_PetIncubationSpeedUpRes()
            : base(GameMsgType.MSG_S2C_Pet_SpeedUpIncubationRes)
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

        public static GameMsg_S2C_PetIncubationSpeedUpRes CreateMsg()
        {
            return new GameMsg_S2C_PetIncubationSpeedUpRes();
        }
    }
}
