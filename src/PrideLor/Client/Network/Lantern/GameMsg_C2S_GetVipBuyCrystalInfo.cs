/*
 * Requests VIP crystal purchase info with an empty body; encoding writes no fields and always
 * returns true.
 */
namespace PrideLor.Client.Network.Lantern
{
    //获取VIP购买水晶信息
    public class GameMsg_C2S_GetVipBuyCrystalInfo : GameMsgBase
    {
        public GameMsg_C2S_GetVipBuyCrystalInfo()
            : base(GameMsgType.MSG_C2S_GetVipBuyCrystalInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
