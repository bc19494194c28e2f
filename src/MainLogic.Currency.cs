/*
 * The mall's allowed currencies are refilled from each server list reply into the static
 * AllowCurrencyList.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Currency;

public partial class MainLogic : NetMonoBehaviour
{
    // The currencies the mall may take, as the server listed them.
    public static List<Money_Type> AllowCurrencyList = new List<Money_Type>();

    private void OnGetAllowCurrencyList(GameMsgBase msg)
    {
        GameMsg_S2C_AllowCurrencyList res = msg as GameMsg_S2C_AllowCurrencyList;
        if (res != null)
        {
            // Clearing first makes the list match only the latest reply, so an empty reply leaves
            // no currency allowed.
            AllowCurrencyList.Clear();
            for (int i = 0; i < res.m_ListCurrency.Count; ++i)
            {
                AllowCurrencyList.Add((Money_Type)res.m_ListCurrency[i]);
            }
        }
    }
}
