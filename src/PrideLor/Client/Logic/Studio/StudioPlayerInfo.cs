/*
 * Holds one player's profile in the studio: role identity, seat, host and VIP flags, state, player
 * type, and a slot-to-item map of worn clothing. SetCloths rebuilds that map from one string per
 * slot. CurrentStudioStyle reaches the PlayerStudioStyle component on the attached PlayerBase, if
 * one is attached.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;


namespace PrideLor.Client.Logic.Studio
{
    /// <summary>
    /// 试衣间玩家资料信息
    /// </summary>
    public class StudioPlayerInfo
    {
        //! 角色ID
        public uint m_nRoleId;
        //! 角色名称
        public string m_strRoleName = string.Empty;
        //! 角色位置
        public byte m_Position;
        //! 是主持人
        public bool m_bHost;
        //! vip
        public bool m_bIsVip;
        //! vip等级
        public ushort m_VipLevel;

        //! 角色状态
        public byte m_State;
        //! 角色类型
        public StudioPlayerType m_PlayerType;
        //! 角色衣服
        public Dictionary<ItemCloth_Type, string> m_Cloths = new Dictionary<ItemCloth_Type, string>();

        /// <summary>
        /// May be null. CurrentStudioStyle then returns null instead of failing.
        /// </summary>
        public PlayerBase m_Player;

        public PlayerStudioStyle CurrentStudioStyle
        {
            // Returns null both when no player is attached and when the player has no
            // PlayerStudioStyle component.
            get{ if (m_Player != null){
                    return m_Player.GetComponent<PlayerStudioStyle>();      
                }
                return null;
            }
        }

        /// <summary>
        /// Replaces the whole map rather than merging into it. A slot given null or an empty string
        /// ends up absent and does not keep its previous item. For example, passing only a
        /// non-empty face "f1" leaves exactly one entry, Face -&gt; "f1".
        /// </summary>
        public void SetCloths(string face, string hair, 
                            string cloth, string gloves, 
                            string headwear, string righthand, 
                            string leftHand, string shoes,
                            string shoulders, string suit, string leg)
        {
            // Clearing first keeps the Add calls below from throwing on a key left over from an
            // earlier call. Within one call each slot key is added at most once.
            m_Cloths.Clear();
            if (string.IsNullOrEmpty(face) == false)
            {
                m_Cloths.Add(ItemCloth_Type.ItemCloth_Type_Face, face);
            }
            if (string.IsNullOrEmpty(hair) == false)
            {
                m_Cloths.Add(ItemCloth_Type.ItemCloth_Type_Hair, hair);
            }
            if (string.IsNullOrEmpty(cloth) == false)
            {
                // The parameter named cloth fills the Body slot. Likewise headwear fills Cap and
                // shoes fill Feet below.
                m_Cloths.Add(ItemCloth_Type.ItemCloth_Type_Body, cloth);
            }
            if (string.IsNullOrEmpty(gloves) == false)
            {
                m_Cloths.Add(ItemCloth_Type.ItemCloth_Type_Gloves, gloves);
            }
            if (string.IsNullOrEmpty(headwear) == false)
            {
                m_Cloths.Add(ItemCloth_Type.ItemCloth_Type_Cap, headwear);
            }
            if (string.IsNullOrEmpty(righthand) == false)
            {
                m_Cloths.Add(ItemCloth_Type.ItemCloth_Type_RightHand, righthand);
            }
            if (string.IsNullOrEmpty(leftHand) == false)
            {
                m_Cloths.Add(ItemCloth_Type.ItemCloth_Type_LeftHand, leftHand);
            }
            if (string.IsNullOrEmpty(shoes) == false)
            {
                m_Cloths.Add(ItemCloth_Type.ItemCloth_Type_Feet, shoes);
            }
            if (string.IsNullOrEmpty(shoulders) == false)
            {
                m_Cloths.Add(ItemCloth_Type.ItemCloth_Type_Shoulders, shoulders);
            }
            if (string.IsNullOrEmpty(suit) == false)
            {
                m_Cloths.Add(ItemCloth_Type.ItemCloth_Type_Suit, suit);
            }
            if (string.IsNullOrEmpty(leg) == false)
            {
                m_Cloths.Add(ItemCloth_Type.ItemCloth_Type_Leg, leg);
            }
        }
    };
}
