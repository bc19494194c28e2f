/*
 * Incoming incubation status: doDecode reads a finished flag and then an unsigned last-time value,
 * returning false only for a null buffer; CreateMsg returns an undecoded instance.
 */
namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_S2C_PetIncubationRequestRes : GameMsgBase
    {
        //InComing
        public bool m_isFinished = false;
        public uint m_nLastTime = 0;

        //OutGoing
        
        public GameMsg_S2C_PetIncubationRequestRes()
            : base(GameMsgType.MSG_S2C_Pet_IncubationRequestRes)
        {
        }


        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn == null)
            {
                return false;
            }

            m_isFinished = DataIn.GetBool();
            m_nLastTime = DataIn.GetUInt();
            return true;
        }

        /// <summary>
        /// Fields keep their defaults, false and 0, until doDecode runs on the returned object.
        /// </summary>
        public static GameMsg_S2C_PetIncubationRequestRes CreateMsg()
        {
            return new GameMsg_S2C_PetIncubationRequestRes();
        }
    }
}
