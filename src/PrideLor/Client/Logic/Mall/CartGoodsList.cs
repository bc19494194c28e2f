/*
 * Fills a draggable grid with the goods held by CartControl. Awake gives the grid its offset and
 * attaches the cart control and scroll panel to it. InitCartList clears the grid, refreshes it
 * empty, scrolls back to the top, adds each good from ShoppingCartGoods and refreshes again.
 */
using PrideLor.Client.Network.Mall;
using System.Collections.Generic;
using UnityEngine;
namespace PrideLor.Client.Logic.Mall
{
    public class CartGoodsList : MonoBehaviour
    {
        [SerializeField]
        private UIDraggableGrid m_DraggableGrid;
        [SerializeField]
        private UIDraggablePanel m_DraggablePanel;
        [SerializeField]
        private CartControl m_CartControl;
		[SerializeField]
		private Vector3 m_Shifting=Vector3.zero;

		private Vector3 mScale = Vector3.zero;
		/// <summary>
		/// Set true by InitCartList and never reset in this class.
		/// </summary>
		public bool mHasInit=false;

        private void Awake()
        {
            //移动偏移
			m_DraggableGrid.InitOffset(m_Shifting);

            //挂上数据
            m_DraggableGrid.AttachData(m_CartControl);
            m_DraggableGrid.AttachData(m_DraggablePanel);

			// Each axis becomes 0 when the panel's scale on that axis is about 0, and 1 otherwise.
			mScale.x = Mathf.Approximately( m_DraggablePanel.scale.x , 0)? 0:1;
			mScale.y = Mathf.Approximately(m_DraggablePanel.scale.y ,0)? 0:1;
        }

        /// <summary>
        /// CartControl calls this on every cart refresh, so the grid always mirrors the current
        /// ShoppingCartGoods.
        /// </summary>
        public void InitCartList()
        {
			mHasInit = true;

           //清空数据
           m_DraggableGrid.ClearData();

           //刷新清空后的列表
           m_DraggableGrid.RefreshGrid();

           //回到最上面
           m_DraggablePanel.ResetPosition();

          //填充数据
          AddCartListData();

		  //刷新
		  m_DraggableGrid.RefreshGrid();
          
        }

        /// <summary>
        /// 新增购物车列表（请求打开购物车时）
        /// </summary>
        public void AddCartList()
        {
            //清空数据
            m_DraggableGrid.ClearData();

            //填充数据
            AddCartListData();
        }

        /// <summary>
        /// 刷新购物车列表
        /// </summary>
        public void RefreshCartList()
        {
            //刷新列表
            m_DraggableGrid.RefreshGrid();
        }

        /// <summary>
        /// 填充数据
        /// </summary>
        private void AddCartListData()
        {
            Dictionary<uint, MallGood> shoppintCarts = m_CartControl.ShoppingCartGoods;
            if (null != shoppintCarts)
            {
                // Goods are added in the dictionary's enumeration order; a null dictionary leaves
                // the grid empty.
                foreach (uint goodsID in shoppintCarts.Keys)
                {
                    m_DraggableGrid.AddData(shoppintCarts[goodsID]);
                }
            }
        }
    }
}
