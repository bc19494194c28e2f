/*
 * Registers four server reply handlers, and each hands its typed message to MagicArrayData. The
 * settings reply replaces the arrays and cooldowns and then shows the magic array window. A
 * successful draw reply sets that array's new cooldown, and a free-draw notice sets the cooldown
 * to zero. A message that is not of the expected type is ignored, and a failed draw changes
 * nothing.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.MagicArray;

namespace PrideLor.Client.Logic.MagicArray
{
    /// <summary>
    /// Keeps MagicArrayData in step with the array settings, the exchange list, the draw results
    /// and the free-draw notices; the settings asked for on entering (ActivenessUI_Controller.EnterMagicArr)
    /// open the magic array window.
    /// </summary>
    public class MagicArrayLogic : BaseLogic
    {
        public MagicArrayLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static MagicArrayLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new MagicArrayLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncMagicArrayConfig, OnSyncConfig);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestExchangeListRes, OnGetExchangeList);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestCallMagicArrayRes, OnCallMagicArrayRes);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NoticeFreeCallMagicArray, OnNoticeFreeCall);
        }

        /// <summary>
        /// The data is stored before the window is shown, so the window finds the new settings when
        /// it opens.
        /// </summary>
        private void OnSyncConfig(GameMsgBase msg)
        {
            GameMsg_S2C_SyncMagicArrayConfig m = msg as GameMsg_S2C_SyncMagicArrayConfig;
            if (m != null)
            {
                MagicArrayData.SetMagicArrayConfig(m);
                UIMgr.ShowUISync(UIFlag.ui_magicarray);
            }
        }

        private void OnGetExchangeList(GameMsgBase msg)
        {
            GameMsg_S2C_RequestExchangeListRes m = msg as GameMsg_S2C_RequestExchangeListRes;
            if (m != null)
            {
                MagicArrayData.SetExchangeList(m);
            }
        }

        /// <summary>
        /// Only a draw reporting Succeeded updates the cooldown. Any other error value leaves the
        /// old end time in place.
        /// </summary>
        private void OnCallMagicArrayRes(GameMsgBase msg)
        {
            GameMsg_S2C_RequestCallMagicArrayRes m = msg as GameMsg_S2C_RequestCallMagicArrayRes;
            if (m != null && m.m_nErrorType == (byte)MagicArrayCallErrorType.Succeeded)
            {
                MagicArrayData.SetFreeCallCD(m.m_nIndex, m.m_nFreeCallCD);
            }
        }

        /// <summary>
        /// A zero cooldown makes the end time now, so HasFreeCallByIndex turns true for that array
        /// if it is listed.
        /// </summary>
        private void OnNoticeFreeCall(GameMsgBase msg)
        {
            GameMsg_S2C_NoticeFreeCallMagicArray m = msg as GameMsg_S2C_NoticeFreeCallMagicArray;
            if (m != null)
            {
                MagicArrayData.SetFreeCallCD(m.m_nIndex, 0.0f);
            }
        }
    }
}
