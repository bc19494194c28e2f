/*
 * Registers one server reply handler that hands the costume count list to HandbookData. Each reply
 * replaces all stored counts and marks the info as received. A message that is not of the expected
 * type is ignored.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.Handbook;

namespace PrideLor.Client.Logic.Handbook
{
    /// <summary>
    /// Fills HandbookData from the costume counts the server sends.
    /// </summary>
    public class HandbookLogic : BaseLogic
    {
        public HandbookLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static HandbookLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new HandbookLogic(netObserver);
        }

        /// <summary>
        /// The base registration runs first, then this handler is added for the costume info reply.
        /// </summary>
        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestHandbookCostumeInfo, OnGetHandbookCostumeInfo);
        }

        /// <summary>
        /// A failed cast leaves HandbookData untouched.
        /// </summary>
        private void OnGetHandbookCostumeInfo(GameMsgBase msg)
        {
            GameMsg_S2C_RequestHandbookCostumeInfo m = msg as GameMsg_S2C_RequestHandbookCostumeInfo;
            if (m != null)
            {
                HandbookData.SetHandbookCostumeInfo(m.mListCostumeAmount);
            }
        }
    }
}
