/*
 * Fills the crystal trade grid with one cell per entry of LanternData.m_CrystalTradeList, and
 * hides itself when the close button is clicked.
 */
using System.Collections.Generic;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using UnityEngine;

public class LanternCrystal_TradeList : MonoBehaviour
{
    [SerializeField]
    private LanternCrystalUI_Control m_Control;
    [SerializeField]
    private UIDraggablePanel m_DragPanel;
    [SerializeField]
    private UIDraggableGrid m_TradeGrid;
    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;

    private void Awake()
    {
        // The control is attached before the drag panel, and trade item cells read the panel back
        // by that position.
        m_TradeGrid.InitOffset(m_Shifting);
        m_TradeGrid.AttachData(m_Control);
        m_TradeGrid.AttachData(m_DragPanel);
    }

    public void InitTypeList()
    {
        // The grid is cleared, refreshed and scrolled back before filling, then refreshed and
        // reset again once every entry is added.
        m_TradeGrid.ClearData();
        m_TradeGrid.RefreshGrid();
        m_DragPanel.ResetPosition();
        
        List<LanternCrystalTradeInfo> tradeTypeList = LanternData.m_CrystalTradeList;
        for (int i = 0; i < tradeTypeList.Count; i++)
        {
            m_TradeGrid.AddData(tradeTypeList[i]);
        }

        m_TradeGrid.RefreshGrid();
        m_DragPanel.ResetPosition();
    }

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    private void OnClickCloseBtn() {
        gameObject.SetActive(false);
    }
}
