using System.Collections.Generic;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// The bag pick window: which cloth kinds to pick from, what is picked at first, the window it
    /// was opened from, extra data, and what to run with the picks when saved.
    /// </summary>
    public class ItemBagPickParam
    {
        public ItemCloth_Type[] m_ClothTypeArr;
        public Dictionary<ItemCloth_Type, uint> m_DefaultShow;
        public UIFlag m_UIFrom = UIFlag.none;
        public object m_OtherData;
        public Callback<Dictionary<ItemCloth_Type, uint>> m_SaveCallBack;
    }
}
