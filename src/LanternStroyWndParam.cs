/*
 * Plain data for a lantern story playback: its play type, owning zone and stage, the window it
 * came from, and the zone window parameters to pass on.
 */
using UnityEngine;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Data.Lantern;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;

/// <summary>
/// 参数类，该剧情配置的参数
/// </summary>
public class LanternStroyWndParam
{
    public byte m_StroyType;//剧情播放类型
    public byte m_ZoneID;//剧情所属区域
    public byte m_StageID;//剧情所属PARC
    public UIWnd m_UIFrom;
    public LanternZoneWndParam m_Param;
}
