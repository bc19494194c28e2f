using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Tips;

namespace PrideLor.Client.Logic.FashionValue
{
    /// <summary>
    /// Fashion values of roles as the server reports them, and the score bonus they give in
    /// lantern stages (the bonus bands come from the lantern static data, by song mode).
    /// </summary>
    public class FashionValueData
    {
        private static Dictionary<uint, uint> m_DicRoleFashionValue = new Dictionary<uint, uint>();
        private static uint m_CommonAddFashion = 0;
        private static uint m_ExtraAddValue = 0;
        private static bool m_HasFirstFashionTips = false;
        private static uint m_FirstFashionValue = 0;

        /// <summary>
        /// True when the last refresh reported a fashion gain.
        /// </summary>
        public static bool HaveFashionAddition
        {
            get { return m_CommonAddFashion + m_ExtraAddValue > 0; }
        }

        public static void SetFashionAddition(uint commonAdd, uint extraAdd)
        {
            m_CommonAddFashion = commonAdd;
            m_ExtraAddValue = extraAdd;
        }

        public static void SetRoleFashionValue(uint roleID, uint fashionValue)
        {
            m_DicRoleFashionValue[roleID] = fashionValue;
        }

        public static uint GetRoleFashionValue(uint roleID)
        {
            uint value;
            return m_DicRoleFashionValue.TryGetValue(roleID, out value) ? value : 0;
        }

        /// <summary>
        /// Only lantern stages add fashion bonuses to the score.
        /// </summary>
        public static bool NeedAdditionFashionValue()
        {
            return RoomData.RoomType == CreateRoomType.Lantern;
        }

        public static bool HaveAdditionFashionValue(uint fashionValue)
        {
            return NeedAdditionFashionValue()
                && StaticData.LanternMgr.GetAdditionValue(fashionValue, (byte)RoomData.PlaySongMode) != null;
        }

        /// <summary>
        /// The main player's bonus per beat rank for the song being played, or null without one.
        /// </summary>
        public static List<uint> GetAdditionData()
        {
            if (!NeedAdditionFashionValue())
            {
                return null;
            }
            uint fashionValue = GetRoleFashionValue(CommonLogicData.MainPlayerID);
            return StaticData.LanternMgr.GetAdditionValue(fashionValue, (byte)RoomData.PlaySongMode);
        }

        /// <summary>
        /// The bonus of one beat: the list holds one value per rank from Miss up.
        /// </summary>
        public static int GetAdditionFashionValue(BeatResultRank rank, List<uint> additionList)
        {
            int index = (int)rank - 1;
            if (additionList != null && index >= 0 && index < additionList.Count)
            {
                return (int)additionList[index];
            }
            return 0;
        }

        public static void SetFirstFashionTips(uint fashionValue)
        {
            m_HasFirstFashionTips = true;
            m_FirstFashionValue = fashionValue;
        }

        /// <summary>
        /// Shows the fashion value a returning player starts with, once, after the windows that
        /// open at login have closed.
        /// </summary>
        public static void ShowFirstFashionTips()
        {
            if (m_HasFirstFashionTips)
            {
                m_HasFirstFashionTips = false;
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("FashionValue_FirstTips", string.Empty, m_FirstFashionValue.ToString()));
            }
        }
    }
}
