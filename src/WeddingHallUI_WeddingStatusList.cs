/*
 * Fills a draggable panel with wedding status lines, taking item instances from a
 * DragpanelItemCache built over the prefab and the grid. Start creates the cache, occupies
 * m_InitCount items and then resets it, so that many items exist before the first list is shown.
 * InitLineList resets the cache again, fills one item per record and moves the panel back to its
 * start position.
 */
using System.Collections.Generic;
using PrideLor.Client.Network.Wedding;
using UnityEngine;

    public class WeddingHallUI_WeddingStatusList : MonoBehaviour
    {
        /// <summary>
        /// 主窗口
        /// </summary>
        [SerializeField]
        private UIDraggablePanel m_ParentPanel = null;
        /// <summary>
        /// 网格元素
        /// </summary>
        [SerializeField]
        private UISimpleGrid m_simpleGrid = null;
        /// <summary>
        /// 预制元素
        /// </summary>
        [SerializeField]
        private GameObject m_itemPreb = null;
        /// <summary>
        /// 下拉菜单
        /// </summary>
        [SerializeField]
        private WeddingHallUI_WeddingOptionList m_optionList = null;
        /// <summary>
        /// 初始化数量
        /// </summary>
        private int m_InitCount = 18;
        DragpanelItemCache<WeddingHallUI_WeddingStatusItem> m_ItemCache = null;

        // Use this for initialization
        void Start()
        {
            if (m_ItemCache == null)
            {
                m_ItemCache = new DragpanelItemCache<WeddingHallUI_WeddingStatusItem>(m_itemPreb, m_simpleGrid);
            }

            for (int i = 0; i < m_InitCount; i++)
            {
                m_ItemCache.OccupyItem();
            }

            m_ItemCache.ResetCache();
        }

        /// <summary>
        /// 初始化婚礼状况列表
        /// </summary>
        public void InitLineList(List<PrideLor.Client.Network.Wedding.WeddingStatusItemInfo> rankItems)
        {
            // Relies on the cache made in Start, so a call before Start has run would hit a null
            // cache.
            m_ItemCache.ResetCache();
            for (int i = 0; i < rankItems.Count; i++)
            {
                WeddingHallUI_WeddingStatusItem item = m_ItemCache.OccupyItem();

                // If the cache returns a null item, that record is skipped and not shown.
                if (item != null)
                {
                    item.SetRankInfo(rankItems[i], m_optionList);
                    item.gameObject.SetActive(true);
                }
            }
            //重置一下
            m_ParentPanel.ResetPosition();
        }
    }
