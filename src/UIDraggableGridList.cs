/*
 * Feeds a list of mall goods into a draggable grid. Awake gives the grid its offset, the scroll
 * panel and each extra attached component; InitGoods then replaces the grid's contents, and
 * RefreshState redraws them.
 */
using System.Collections.Generic;
using UnityEngine;

using GoodsInfo = PrideLor.Client.Network.Mall.MallGood;

    public class UIDraggableGridList : MonoBehaviour
    {
        [SerializeField]
        private List<MonoBehaviour> m_AttachMonoList;
        [SerializeField]
        private UIDraggablePanel m_DragPanel;
        [SerializeField]
        private UIDraggableGrid m_DragGrid;
        [SerializeField]
        private Vector3 m_Shifting = Vector3.zero;
        private void Awake()
        {
            m_DragGrid.InitOffset(m_Shifting);
            m_DragGrid.AttachData(m_DragPanel);
            for (int i = 0; i < m_AttachMonoList.Count; ++i)
            {
                m_DragGrid.AttachData(m_AttachMonoList[i]);
            }
        }
        public void InitGoods(List<GoodsInfo> giftList)
        {
            // Cleared and redrawn empty, with the panel scrolled back, before adding, so old
            // entries never mix with the new list; the final refresh draws the added goods.
            m_DragGrid.ClearData();
            m_DragGrid.RefreshGrid();
            m_DragPanel.ResetPosition();
            for (int i = 0; i < giftList.Count; ++i)
            {
                m_DragGrid.AddData(giftList[i]);
            }
            m_DragGrid.RefreshGrid();
        }
        public void RefreshState()
        {
            m_DragGrid.RefreshGrid();
        }
    }
