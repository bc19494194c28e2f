/*
 * Decodes the live lobby entry reply: the GM flag, the title and rule strings, two ushort-counted
 * lists of default cloth IDs for male and female, and then an error string last.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
    public class GameMsg_S2C_EnterLiveLobbyRes : GameMsgBase
    {
        /// <summary>
        /// 本人是否Live房间运营(GM)
        /// </summary>
        public bool m_bIsGM = false;

        //大小屏的title和内容
        public string mLiveRoomTitle = string.Empty;

        public string mLiveRoomRule = string.Empty;

        /// <summary>
        /// Created with the message and only appended to by doDecode, so one instance should be
        /// decoded once; a second decode would add to the earlier entries.
        /// </summary>
        public List<uint> m_MaleDefaultCloth = new List<uint>();

        public List<uint> m_FemaleDefaultCloth = new List<uint>();

        public string m_strError = string.Empty;

        public GameMsg_S2C_EnterLiveLobbyRes()
            : base(GameMsgType.MSG_S2C_EnterLiveLobbyRes)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bIsGM = DataIn.GetBool();
            mLiveRoomTitle = DataIn.GetPerfixString();
            mLiveRoomRule = DataIn.GetPerfixString();

            ushort nMaleClodNum = DataIn.GetUShort();
            for (int i = 0; i < nMaleClodNum; ++i)
            {
                m_MaleDefaultCloth.Add(DataIn.GetUInt());
            }
            // The female count is read only after every male ID, so a wrong male count shifts all
            // later fields.
            ushort nFemaleClodNum = DataIn.GetUShort();
            for (int i = 0; i < nFemaleClodNum; ++i)
            {
                m_FemaleDefaultCloth.Add(DataIn.GetUInt());
            }

            m_strError = DataIn.GetPerfixString();
            return true;
        }

        /// <summary>
        /// 消息创建函数
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterLiveLobbyRes();
        }
    }
}
