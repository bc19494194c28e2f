using PrideLor.Client.Common.Messengers;

namespace PrideLor.Client.Logic.GameSetting
{
    /// <summary>
    /// Whether the feedback mark is shown on the world and settings screens.
    /// </summary>
    public class GameSettingData
    {
        private static bool m_bShowFeedback = false;

        public static bool IsShowFeedback
        {
            get { return m_bShowFeedback; }
        }

        /// <summary>
        /// Keeps the flag and tells the open screens through the "Feedback" message.
        /// </summary>
        public static void SetShowData(bool isShow)
        {
            m_bShowFeedback = isShow;
            Messenger<bool>.Broadcast("Feedback", isShow, MessengerMode.DONT_REQUIRE_LISTENER);
        }

        public static void ClearFeedbackCache()
        {
            m_bShowFeedback = false;
        }
    }
}
