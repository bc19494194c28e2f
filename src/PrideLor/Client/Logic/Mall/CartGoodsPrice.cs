/*
 * Holds the Inspector-set widgets for one selectable price option, a checkbox plus a normal and a
 * chosen-state label, along with the byte price type it stands for, all exposed read-only.
 */
using UnityEngine;

namespace PrideLor.Client.Logic.Mall
{
    public class CartGoodsPrice : MonoBehaviour
    {
        [SerializeField]
        private UICheckbox m_CheckBoxPrice;

        [SerializeField]
        private UILabel m_LabelPrice;

        [SerializeField]
        private UILabel m_LabelPriceChoosed;

        /// <summary>
        /// There is no setter, so the type stays as set in the Inspector.
        /// </summary>
        [SerializeField]
        private byte m_PriceType;

        public UICheckbox CheckBoxPrice
        {
            get { return m_CheckBoxPrice; }
        }

        public UILabel LabelPrice
        {
            get { return m_LabelPrice; }
        }

        public UILabel LabelPriceChoosed
        {
            get { return m_LabelPriceChoosed; }
        }

        public byte PriceType
        {
            get { return m_PriceType; }
        }
    }
}
