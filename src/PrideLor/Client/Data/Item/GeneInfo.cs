namespace PrideLor.Client.Data.Item
{
/// <summary>
/// Plain record with no loading logic; m_strParam starts empty rather than null.
/// </summary>
public class GeneInfo
{
    public ushort m_nGeneID; //基因包编号
    public int m_nParam1; //参数1
    public int m_nParam2; //参数2
    public string m_strParam = string.Empty; //参数3
}
}
