/*
 * Forwards two server messages into MsgBoxData: news contents go to AddSnsInfos, which stores them
 * by ID for later pages, and change notices go to ChangeSnsKey, which adds, marks read or deletes
 * a key according to its type byte.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.MsgBox;

namespace PrideLor.Client.Logic.MsgBox
{
    /// <summary>
    /// Routes the news replies and change notices of the message box into MsgBoxData.
    /// </summary>
    public class MsgBoxLogic : BaseLogic
    {
        public MsgBoxLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static MsgBoxLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new MsgBoxLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_InfoCenterGetIDRes, OnGetInfos);
            NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_InfoCenterNotification, OnInfoChange);
        }

        private void OnGetInfos(GameMsgBase msg)
        {
            GameMsg_S2C_InfoCenterGetIDRes m = msg as GameMsg_S2C_InfoCenterGetIDRes;
            // A message of another class registered under this ID fails the cast and is ignored.
            if (m != null)
            {
                MsgBoxData.AddSnsInfos(m.m_listInfos);
            }
        }

        private void OnInfoChange(GameMsgBase msg)
        {
            GameMsg_S2C_InfoCenterChange m = msg as GameMsg_S2C_InfoCenterChange;
            // A null key is dropped here because ChangeSnsKey reads the key's ID and, when adding,
            // its group and type.
            if (m != null && m.m_keyInfo != null)
            {
                MsgBoxData.ChangeSnsKey(m.m_nMsgType, m.m_keyInfo);
            }
        }
    }
}
