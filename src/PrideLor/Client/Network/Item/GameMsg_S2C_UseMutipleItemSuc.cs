/*
 * Server reply to using several items: a uint type id, an int count and a string, read in that
 * order.
 */
namespace PrideLor.Client.Network.Item
{
    public class GameMsg_S2C_UseMutipleItemSuc : GameMsgBase
    {
        public uint nTypeId;
        public int nCount;
        /// <summary>
        /// Starts as an empty string, so it is never null before decoding.
        /// </summary>
        public string nStr = string.Empty;
        public GameMsg_S2C_UseMutipleItemSuc() : base(GameMsgType.MSG_S2C_UseMutipleItemSuc)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            nTypeId = DataIn.GetUInt();
            nCount = DataIn.GetInt();

            nStr = DataIn.GetPerfixString();

            return true;
        }

        // create msg
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UseMutipleItemSuc();
        }
    }
}
