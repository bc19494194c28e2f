/*
 * Holds festival activity state in static fields. SerializeFesticalData reads one int from the
 * network buffer into the Christmas gift interval, and ClearFestivalDataCache puts it back to 0.
 * GetTimeStr turns a time value into display text. ActivityExtraData separately stores an
 * amusement scene ID and a flag saying it has been received.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;

namespace PrideLor.Client.Logic.Activity
{
    public class FestivalData
    {
        public FestivalData()
        {
        }

        /// <summary>
        /// 圣诞活动领取礼物的间隔时间
        /// </summary>
        public static float m_XmasActivityTime = 0;

        /// <summary>
        /// 解析活动信息
        /// </summary>
        public static void SerializeFesticalData( Network.NetReadBuffer DataIn )
        {
            int intValue = DataIn.GetInt();
            // The int from the buffer is widened to float when stored.
            m_XmasActivityTime = intValue;
        }

        /// <summary>
        /// 清除所有缓存数据
        /// </summary>
        public static void ClearFestivalDataCache()
        {
            m_XmasActivityTime = 0;
        }

        /// <summary>
        /// 获取格式化的时间(活动时间选择) 如 30天2小时 或 2小时15分等
        /// </summary>
        /// <param name="time">时间</param>
        /// <returns>格式化的剩余时间</returns>
        public static string GetTimeStr(int time)
        {
            string formattedTime = string.Empty;                       // 格式化输出

            GameTime remainTime = new GameTime(time);

            // When there is at least one day, the text shows days and hours and leaves out
            // minutes.
            if(remainTime.Day>0)
            {
                formattedTime = remainTime.Day.ToString() + SystemTips.GetTipsContent("ItemBag_Day") + remainTime.Hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
            }
            else if(remainTime.Hour>=0)
            {
                // Reached only when Day is 0 or less. A negative Hour skips both branches and
                // returns the empty string.
                formattedTime = remainTime.Hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour") + remainTime.Minute.ToString() + SystemTips.GetTipsContent("ItemBag_Minute");
            }

            return formattedTime;
        }      
    }

    /// <summary>
    /// 活动额外的数据
    /// </summary>
    public class ActivityExtraData
    {
        // 娱乐区，NPC娱乐区域标志
        public static byte m_AmuseSceneID;
        public ActivityExtraData()
        {
        }

        public static bool m_HasSerialize = false;//是否接收过信息

        public static void SerializeExtraData(byte sceneID)
        {
            m_AmuseSceneID = sceneID;
            // Set only here, so callers can tell a scene ID of 0 that was received from the
            // field's default value.
            m_HasSerialize = true;
        }
    }
}
