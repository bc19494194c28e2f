/*
 * Shows one group action as a cell in a draggable grid. The grid's attached data gives the cell
 * its interior controller. Each refresh redraws the icon and number only when the cell receives a
 * different item, and a click sends the action's id to the controller.
 */
using UnityEngine;
using System.Collections.Generic;

using PrideLor.Client.Logic;
using PrideLor.Client.Loader;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Network.Studio;

using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;

using PrideLor.Client.Common;

/// <summary>
/// Pairs a display number starting at 1 with the group action it shows.
/// </summary>
public class StudioActionItem
{
    public int ID;
    public PrideLor.Client.Data.Studio.CStudioGroupActionInfo StudioGroupActionInfo;
}

/// <summary>
/// 动作选项
/// </summary>
public class StudioUI_ActionItem : MonoBehaviour
{
    [SerializeField]
    private UISprite m_IconSprite;

    [SerializeField]
    private UILabel m_ActionID;

    private StudioActionItem m_StudioActionInfo;

    private StudioUI_InteriorCtrl m_StudioUIInteriorCtrl;

    private void OnActionClickEvent()
    {
        // The id sent is the action's own m_ID, not the list display number.
        m_StudioUIInteriorCtrl.OnSelectGroup((int)m_StudioActionInfo.StudioGroupActionInfo.m_ID);
    }

    private void OnCellCreate(List<object> attachData)
    {
        // Index 0 holds the interior controller because StudioUI_ActionList attaches it before the
        // draggable panel.
        m_StudioUIInteriorCtrl = attachData[0] as StudioUI_InteriorCtrl;
    }

    private void OnCellAdd()
    {
        GlobalFunc.SetFont(gameObject);
    }

    private void OnCellShow(object refreshData)
    {   StudioActionItem action_item = refreshData as StudioActionItem;
        // The reference check skips redrawing when the cell already shows this item. Data that is
        // not a StudioActionItem is ignored.
        if (action_item != null && m_StudioActionInfo != action_item)
        {
            InitUnit(action_item);
        }
    }

    private void InitUnit(StudioActionItem si)
    {
        m_IconSprite.spriteName = si.StudioGroupActionInfo.m_Icon;
        m_IconSprite.MakePixelPerfect();
        m_StudioActionInfo = si;
        // The number is padded to two digits, so 3 shows as "03" and 12 as "12".
        m_ActionID.text = si.ID.ToString("D2");
    }
}
