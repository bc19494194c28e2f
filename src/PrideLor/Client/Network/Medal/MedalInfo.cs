namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// Details of one medal: ID, kind (MedalKindEnum), name, icon, description, price in medal points and life time (0 this version, 1 forever).
    /// </summary>
    public class MedalInfo
    {
        public int m_nID;
        public byte m_nType;
        public string m_strName = string.Empty;
        public string m_strIcon = string.Empty;
        public string m_strDescribe = string.Empty;
        public int m_nMoney;
        public byte m_nState;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nID = DataIn.GetInt();
            m_nType = DataIn.GetByte();
            m_strName = DataIn.GetPerfixString();
            m_strIcon = DataIn.GetPerfixString();
            m_strDescribe = DataIn.GetPerfixString();
            m_nMoney = DataIn.GetInt();
            m_nState = DataIn.GetByte();
        }
    }
}
