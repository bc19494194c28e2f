using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Mall
{
    /// <summary>
    /// A price with what to do when the main player can pay it and when he cannot.
    /// </summary>
    public class PayParam
    {
        public PayInfo m_PayInfo = null;
        public Callback m_ChargeCB = null;
        public Callback<object> m_BuyGoodsCB = null;
        public object m_Data = null;
    }
}
