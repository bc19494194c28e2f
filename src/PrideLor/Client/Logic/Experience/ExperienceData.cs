using PrideLor.Client.Network.Experience;

namespace PrideLor.Client.Logic.Experience
{
    /// <summary>
    /// Keeps the own role's trial card use as the server last sent it: how many trials were used
    /// and which goods were already tried.
    /// </summary>
    public static class ExperienceData
    {
        public static ExperienceCardInfo m_ExperienceCardInfo = new ExperienceCardInfo();

        public static void ClearData()
        {
            m_ExperienceCardInfo.ClearData();
        }
    }
}
