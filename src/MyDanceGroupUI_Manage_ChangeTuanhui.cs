/*
 * Fills the badge picker grid with either all configured badges or all configured badge effects.
 * Both methods first call InitGirdList on the list, add every entry of the chosen table to the
 * shared grid, and then refresh the grid once.
 */
using UnityEngine;
using static PrideLor.Client.Data.StaticData;

public class MyDanceGroupUI_Manage_ChangeTuanhui : MonoBehaviour
{
    [SerializeField]
    private UIDraggableGrid m_badgeAndEffetGrid;

    [SerializeField]
    private MyDanceGroupUI_ChangeTuanhuiList m_tuanhuiList;

    /// <summary>
    /// 初始化徽章界面信息
    /// </summary>
    public void InitChangeBadgeInfo()
    {
        m_tuanhuiList.InitGirdList();

        foreach (ushort id in EffectInfoMgr.GetTuanhuiBadgeInfoList().Keys)
        {
            // Looks each entry up by key in the same table, so entries are added in the order of
            // its Keys.
            var info = EffectInfoMgr.GetTuanhuiBadgeInfoList()[id];
            m_badgeAndEffetGrid.AddData(info);
        }

        // The refresh runs once after all entries are added, not once per entry.
        m_badgeAndEffetGrid.RefreshGrid();
    }

    /// <summary>
    /// 初始化特效界面信息
    /// </summary>
    public void InitChangeEffectInfo()
    {
        m_tuanhuiList.InitGirdList();

        foreach (ushort id in EffectInfoMgr.GetTuanhuiEffectInfoList().Keys)
        {
            var info = EffectInfoMgr.GetTuanhuiEffectInfoList()[id];
            m_badgeAndEffetGrid.AddData(info);
        }

        m_badgeAndEffetGrid.RefreshGrid();
    }
}
