/*
 * Server message with bag settings, read in fixed order: two int capacities, a description string,
 * then the currency type and value for adding storage capacity.
 */
namespace PrideLor.Client.Network.Item
{
    public class GameMsg_S2C_SyncBagConfig : GameMsgBase
    {
        public int m_BadgeCapacity;

        public int m_StorageCapacity;

        public string mBagDescribe;

        public int mAddStorageCapacityCurrencyType;
        public int mAddStorageCapacityCurrencyValue;

        public GameMsg_S2C_SyncBagConfig():base(GameMsgType.MSG_S2C_SyncBagConfig)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_BadgeCapacity = DataIn.GetInt();
            m_StorageCapacity = DataIn.GetInt();
            // This string is read with GetUTF8String, whereas the other messages here use
            // GetPerfixString. Its read method must match how the server writes it.
            mBagDescribe = DataIn.GetUTF8String();
            mAddStorageCapacityCurrencyType = DataIn.GetInt();
            mAddStorageCapacityCurrencyValue = DataIn.GetInt();
            return true;
        }

        // create msg
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncBagConfig();
        }
    }
}
