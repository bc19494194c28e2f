/*
 * Decides whether the main player can afford something by comparing a price with balances in M
 * coins, gold coins and bound M coins, then runs either the caller's buy callback or its recharge
 * callback. The PayParam overload reads the main player's balances through CommonLogic and passes
 * everything to the IPayInfo overload, which asks CanPay. CheckMoney instead checks one currency
 * read from PlayerAttr, and on a shortfall its reaction depends on which currency ran short.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.Mall;

namespace PrideLor.Client.Logic.Mall
{
    /// <summary>
    /// Compares an in-game price with the player's balances: when every currency covers its part
    /// the purchase goes on, otherwise the caller's recharge prompt is shown.
    /// </summary>
    public class PayUtility
    {
        /// <summary>
        /// Each currency is compared on its own, so a surplus in one never covers a shortfall in
        /// another: a price of 10 M, 0 gold and 5 bound against balances of 20, 0 and 4 fails on
        /// bound M coins. A null price passes at once; a null balance with a real price fails.
        /// </summary>
        public static bool CanPay(IPayInfo price, IPayInfo have)
        {
            if (price == null)
            {
                return true;
            }
            if (have == null)
            {
                return false;
            }
            return have.PriceM >= price.PriceM && have.PriceG >= price.PriceG && have.PriceMbind >= price.PriceMbind;
        }

        public static void OnPayOff(IPayInfo price, IPayInfo have, Callback needCharge, Callback<object> buy)
        {
            if (CanPay(price, have))
            {
                if (buy != null)
                {
                    // The buy callback receives the price as its object argument, not the
                    // balances.
                    buy(price);
                }
            }
            else if (needCharge != null)
            {
                needCharge();
            }
        }

        public static void OnPayOff(PayParam param)
        {
            if (param == null)
            {
                return;
            }
            // Balances are read at the moment of the call, so a PayParam built earlier is checked
            // against the current ones.
            OnPayOff(param.m_PayInfo, CommonLogic.GetMainPlayerPayInfo(), param.m_ChargeCB, param.m_BuyGoodsCB);
        }

        /// <summary>
        /// Checks one currency. Too few M coins asks to recharge; too few bound M coins or gold
        /// shows the caller's tip.
        /// </summary>
        public static void CheckMoney(byte moneyType, PlayerAttr attr, uint count, Callback recharge, CallBKNoData pay,
            string notEnoughMBbindTip, string notEnoughGoldTip)
        {
            if (attr == null)
            {
                return;
            }
            Money_Type type = (Money_Type)moneyType;
            // A type outside the three leaves have at 0, so only a count of 0 passes; any larger
            // count falls to the tip branch below and, not being bound M coins, shows the gold
            // tip.
            uint have = 0;
            if (type == Money_Type.MB)
            {
                have = attr.Pt;
            }
            else if (type == Money_Type.MBbind)
            {
                have = attr.PtBind;
            }
            else if (type == Money_Type.GoldCoin)
            {
                have = attr.Money;
            }
            // Equal is enough: 100 held against a count of 100 calls pay.
            if (have >= count)
            {
                if (pay != null)
                {
                    pay();
                }
                return;
            }
            if (type == Money_Type.MB)
            {
                if (recharge != null)
                {
                    recharge();
                }
            }
            else
            {
                // A null or empty tip key shows no box at all.
                string tip = type == Money_Type.MBbind ? notEnoughMBbindTip : notEnoughGoldTip;
                if (!string.IsNullOrEmpty(tip))
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(tip));
                }
            }
        }
    }
}
