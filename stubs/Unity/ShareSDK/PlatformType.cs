// Stand-in for the ShareSDK sharing plug-in (cn.sharesdk.unity3d): the platform kinds that its result events name; nothing is shared.
using System;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType
    {
        SinaWeibo = 1,
        TencentWeibo = 2,
        QZone = 6,
        WeChat = 22,
        WeChatMoments = 23,
        QQ = 24,
        Any = 99,
    }
}
