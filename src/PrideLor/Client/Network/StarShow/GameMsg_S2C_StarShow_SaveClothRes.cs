/*
 * Decodes the server's reply to a cloth save. The body is a single byte, cast to
 * StarShowSaveClothRes.
 */
namespace PrideLor.Client.Network.StarShow
{
    using Common;
    using Item;

    public class GameMsg_S2C_StarShow_SaveClothRes : GameMsgBase
    {
        public StarShowSaveClothRes m_nSaveClothRes;

        public GameMsg_S2C_StarShow_SaveClothRes() : base(GameMsgType.MSG_S2C_StarShow_SaveClothRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The cast does no range check, so any byte value is kept in m_nSaveClothRes.
            this.m_nSaveClothRes = (StarShowSaveClothRes) DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_SaveClothRes();
        }
    }
}
