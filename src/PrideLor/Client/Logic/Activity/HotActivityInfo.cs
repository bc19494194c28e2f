/*
 * Two subclasses of ActivityBaseInfo copy fields from a network CActivityCommonInfo.
 * HotActivityInfo uses the hot-picture name as its picture. AllActivityInfo uses the regular
 * picture name and also the read flag. Their parameterless constructors set the type to AT_None,
 * the picture name to empty and the weight to 0.
 */
namespace PrideLor.Client.Logic.Activity
{
    /// <summary>
    /// 热画动态数据
    /// </summary>
    public class HotActivityInfo : PrideLor.Client.Network.Activity.ActivityBaseInfo
    {
        public HotActivityInfo()
        {
            m_ActivityType = (byte)CGlobalDefines.E_ActivityType.AT_None;
            m_PictureName = string.Empty;
            m_Weight = 0;
        }

        public HotActivityInfo( Network.Activity.CActivityCommonInfo info )
        {
            m_ActivityType = info.m_ActivityType;
            m_PictureName = info.m_HotPicName;
            m_Weight = info.m_Weight;
        }
    }

    /// <summary>
    /// 活动数据
    /// </summary>
    public class AllActivityInfo : PrideLor.Client.Network.Activity.ActivityBaseInfo
    {
        public AllActivityInfo()
        {
            m_ActivityType = (byte)CGlobalDefines.E_ActivityType.AT_None;
            m_PictureName = string.Empty;
            m_Weight = 0;
        }

        public AllActivityInfo( Network.Activity.CActivityCommonInfo info )
        {
            m_ActivityType = info.m_ActivityType;
            m_PictureName = info.m_PictureName;
            m_Weight = info.m_Weight;
            // Only this type copies the read flag. HotActivityInfo leaves m_hasRead untouched.
            m_hasRead = info.m_hasRead;
        }
    }
}
