/*
 * Registers three handlers that move fashion data from server messages into FashionValueData. They
 * store the per-role values from a player list reply, the latest gain pair from a refresh notice,
 * and the value for the returning-player tip. Nothing is shown here. The tip only appears when
 * FashionValueData.ShowFirstFashionTips is called, and it shows once per stored value.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;

namespace PrideLor.Client.Logic.FashionValue
{
    /// <summary>
    /// Fills FashionValueData from the fashion value replies and notices.
    /// </summary>
    public class FashionValueLogic : BaseLogic
    {
        public FashionValueLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static FashionValueLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new FashionValueLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestPlayerFashionResult, OnGetPlayerFashion);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshFashionValue, OnRefreshFashionValue);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OldPlayerFashionTips, OnOldPlayerFashionTips);
        }

        private void OnGetPlayerFashion(GameMsgBase msg)
        {
            GameMsg_S2C_RequestPlayerFashionResult m = msg as GameMsg_S2C_RequestPlayerFashionResult;
            if (m != null)
            {
                // Each entry overwrites that role's stored value. Roles missing from the list keep
                // their earlier value, and a role listed twice ends with its last entry.
                for (int i = 0; i < m.m_ListPlayerFashionValue.Count; ++i)
                {
                    PlayerFashionValue value = m.m_ListPlayerFashionValue[i];
                    FashionValueData.SetRoleFashionValue(value.m_RoleID, value.m_FashionValue);
                }
            }
        }

        private void OnRefreshFashionValue(GameMsgBase msg)
        {
            GameMsg_S2C_RefreshFashionValue m = msg as GameMsg_S2C_RefreshFashionValue;
            if (m != null)
            {
                // Both values replace the previous pair. A refresh carrying 0 and 0 therefore
                // makes HaveFashionAddition false again.
                FashionValueData.SetFashionAddition(m.m_CommonAddFashion, m.m_ExtraAddValue);
            }
        }

        private void OnOldPlayerFashionTips(GameMsgBase msg)
        {
            GameMsg_S2C_OldPlayerFashionTips m = msg as GameMsg_S2C_OldPlayerFashionTips;
            if (m != null)
            {
                // Only stores the value and raises the pending flag. The tip box opens at the next
                // ShowFirstFashionTips call.
                FashionValueData.SetFirstFashionTips(m.m_FashionValue);
            }
        }
    }
}
