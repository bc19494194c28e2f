/*
 * Decodes the server's reply to the upgrade request. The body is two bytes: a result code, then
 * the current level.
 */
namespace PrideLor.Client.Network.StarShow
{
    using PrideLor.Client.Common;

    public class GameMsg_S2C_StarShow_LevelUpRes : GameMsgBase
    {
        public byte m_nCurLevel;
        public StarShowLevelUpRes m_nResult;

        public GameMsg_S2C_StarShow_LevelUpRes() : base(GameMsgType.MSG_S2C_StarShow_ModelUpgradeRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The result byte comes before the level byte on the wire. The cast is unchecked, so a
            // byte value outside StarShowLevelUpRes's named members is stored as is.
            this.m_nResult = (StarShowLevelUpRes) DataIn.GetByte();
            this.m_nCurLevel = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_LevelUpRes();
        }
    }
}
