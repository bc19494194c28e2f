/*
 * Client request with an empty body. It can be built directly or through the static CreateMsg
 * factory, which returns it as a GameMsgBase.
 */
namespace PrideLor.Client.Network.Item
{
    public class GameMsg_C2S_NeedArrangeBagItem : GameMsgBase
    {
        /// <summary>
        /// 当前 的 物品  排序
        /// </summary>

        public GameMsg_C2S_NeedArrangeBagItem():base(GameMsgType.MSG_C2S_NeedArrangeBagItem)
        {

        }

        /// <summary>
        /// Nothing is written after the message type.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }

        // create msg
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_NeedArrangeBagItem();
        }
    };
}
