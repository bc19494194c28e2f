using System.Collections.Generic;
using PrideLor.Client.Common;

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
    public int m_nGeneType; //基因类别 (GeneType)
    public List<int> m_listValue = new List<int>(); //基因数值
    public Dictionary<string, string> Body = new Dictionary<string, string>(); //部位参数, 键为部位名
    public uint m_GeneItemID; //徽章基因的物品
    public uint m_GeneEffectID; //徽章基因的特效
    public ItemCloth_Type m_BodyPart; //特效所在部位
    public byte m_ClothColor; //特效颜色
}
}
