/*
 * One currency and amount of a money reward; RewardWndParam.AddMoney creates it only for amounts
 * above zero.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Reward
{
    public class RewardMoneyElem
    {
        public Money_Type m_nCurrencyType;
        public uint m_nAmount;

        public RewardMoneyElem(Money_Type currencyType, uint nAmount)
        {
            m_nCurrencyType = currencyType;
            m_nAmount = nAmount;
        }
    }
}
