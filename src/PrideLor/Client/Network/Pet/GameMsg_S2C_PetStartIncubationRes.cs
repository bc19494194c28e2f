/*
 * Incoming start-incubation result carrying one error-code byte; doDecode returns false on a null
 * buffer and otherwise reads the code, and CreateMsg returns a fresh instance with the code at 0.
 */
namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_S2C_PetStartIncubationRes : GameMsgBase
    {
        //InComing
        public byte m_nErrorCode = 0;

        //OutGoing

        public GameMsg_S2C_PetStartIncubationRes()
            : base(GameMsgType.MSG_S2C_Pet_StartIncubationRes)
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

        public static GameMsg_S2C_PetStartIncubationRes CreateMsg()
        {
            return new GameMsg_S2C_PetStartIncubationRes();
        }
    }
}
