/*
 * Carries one dancer's in-match state. doDecode and doEncode use the same field order, so a
 * message written by doEncode decodes back to the same four values.
 */
namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// Another dancer's combo level changed (with their mark so far).
    /// </summary>
    public class GameMsg_S2C_SyncEffectState : GameMsgBase
    {
        public byte m_nDancerPos;
        public byte m_nRound;
        public uint m_nMark;
        /// <summary>
        /// Signed, unlike m_nMark: it is read with GetInt and written with PutInt.
        /// </summary>
        public int m_nSpecial;

        public GameMsg_S2C_SyncEffectState() : base(GameMsgType.MSG_S2C_SyncEffectState)
        {
        }

        /// <summary>
        /// Wire order: dancer position, round, mark, combo.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nDancerPos = DataIn.GetByte();
            m_nRound = DataIn.GetByte();
            m_nMark = DataIn.GetUInt();
            m_nSpecial = DataIn.GetInt();
            return true;
        }

        /// <summary>
        /// Must stay in step with doDecode, because reordering either side shifts every later
        /// field.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nDancerPos);
            DataOut.PutByte(m_nRound);
            DataOut.PutUInt(m_nMark);
            DataOut.PutInt(m_nSpecial);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncEffectState();
        }
    }
}
