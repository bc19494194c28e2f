/*
 * Shows the end-of-treasure reward popup. ShowRewardUI builds fixed-size sets of reward slot
 * objects under two grids on first use, fills as many slots as the data and the slot counts allow,
 * hides the rest, and plays a spring scale-in on the panel. The two slot arrays are created once
 * and reused by every later show, so their sizes come from the serialized counts and never grow.
 * OnClickConfirm turns on the gold fly effect, clears the stored end reward info in
 * CatTreasureData, and hides all slots and the popup. CloseFlyEffect turns that effect off again
 * at the start of the next show.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Network.CatTreasure;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.CatTreasure;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic;

public class CatTreasureRewardCtrl : MonoBehaviour 
{
    #region Auto Serialize Field
    [SerializeField]
    private GameObject m_SpecialArea;
    [SerializeField]
    private GameObject m_SpecialPrefab;
    [SerializeField]
    private GameObject m_EndRewardPrefab;
    [SerializeField]
    private UISimpleGrid m_EndRewardGrid;
    [SerializeField]
    private UISimpleGrid m_SpecialRewardGrid;
    /// <summary>
    /// Number of special reward slots, created once under m_SpecialRewardGrid. Money, bound money
    /// and item rewards all share these slots.
    /// </summary>
    [SerializeField]
    private int m_SpecialRewardSize;
    /// <summary>
    /// Number of end reward slots; InitEndRewardItem shows at most this many entries from the list.
    /// </summary>
    [SerializeField]
    private int m_EndRewardSize;
    [SerializeField]
    private GameObject m_TweenPanel;
    [SerializeField]
    private GameObject m_Blocking;
    [SerializeField]
    private GameObject m_GoldFlyEffect;
    [SerializeField]
    private GameObject m_SpecialRewardTitle;
    #endregion

    #region Public Method
    /// <summary>
    /// Either argument may be null, which skips that part. Each create method must run before its
    /// init method, because init only fills the arrays that create allocates.
    /// </summary>
    public void ShowRewardUI(List<TraesureEndInfo> endRewardList, RewardItem specialRewardlist)
    {
        CloseFlyEffect();
        
        if (m_Blocking != null)
        {
            m_Blocking.SetActive(true);
        }

        if (m_SpecialArea != null)
        {
            // Hidden first so that a popup reused after a show with special rewards does not keep
            // that area when this call has none.
            m_SpecialArea.SetActive(false);

            if (specialRewardlist != null)
            {
                m_SpecialArea.SetActive(true);

                CreatSpecialRewardItem();
                InitSpecialRewardItem(specialRewardlist);
            }
        }

        if (endRewardList != null)
        {
            CreatEndRewardItem();
            InitEndRewardItem(endRewardList);
        }
       
        if (m_TweenPanel != null)
        {
            // Starts at 10% size so the 0.6 s spring tween to full scale pops the panel in; z
            // stays 1. When the tween ends, iTween sends OnScaleEnd to this component's game
            // object.
            m_TweenPanel.transform.localScale = new Vector3(0.1f, 0.1f, 1.0f);

            Hashtable args = new Hashtable();
            args["time"] = 0.6f;
            args["easetype"] = iTween.EaseType.spring;
            args["x"] = 1;
            args["y"] = 1;
            args["oncomplete"] = "OnScaleEnd";
            args["oncompletetarget"] = this.gameObject;
            iTween.ScaleTo(m_TweenPanel, args);
        }
        
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides the gold fly effect that OnClickConfirm turns on. ShowRewardUI calls this first so a
    /// new popup does not start with the effect still active.
    /// </summary>
    public void CloseFlyEffect()
    {
        if (m_GoldFlyEffect != null)
        {
            m_GoldFlyEffect.SetActive(false);
        }
    }
    #endregion

    #region Private Method
    /// <summary>
    /// Hides every slot, then fills and shows slots 0..n-1, where n is the smaller of the list
    /// count and the slot count. For example, 7 entries with 5 slots shows the first 5 and drops
    /// the last 2. If the slots were never created, it logs an error instead.
    /// </summary>
    private void InitEndRewardItem(List<TraesureEndInfo> endRewardList)
    {
        if (endRewardList != null)
        {
            //显示数据

            if (m_TraesureEndItemArr != null)
            {
                HideAllItems();

                int length = endRewardList.Count;

                if (length > m_TraesureEndItemArr.Length)
                {
                    length = m_TraesureEndItemArr.Length;
                }

                for (int i = 0; i < length; ++i)
                {
                    m_TraesureEndItemArr[i].InitEndRewardItem(endRewardList[i]);
                    m_TraesureEndItemArr[i].gameObject.SetActive(true);
                }
            }
            else
            {
                Debug.LogError("m_TraesureEndItemArr is null, you may not create items.");
            }
        }
        else
        {
            Debug.LogError("Function InitEndRewardItem's parameter is null.");
        }
    }

    /// <summary>
    /// Fills slots in a fixed order: money, then bound money (each only when above zero), then item
    /// rewards in list order, clamped to the slots left. Example: 6 slots, money 100, bound money 0
    /// and 8 items puts money in slot 0 and items 0-4 in slots 1-5. The title is shown only when at
    /// least one slot was used.
    /// </summary>
    private void InitSpecialRewardItem(RewardItem specialRewardlist)
    {
        if (specialRewardlist != null)
        {
            //显示数据

            if (m_GlobItemArr != null)
            {
                HideAllSpecialItems();

                int index = 0;

                if (specialRewardlist.m_nMoney > 0)
                {
                    m_GlobItemArr[index].InitMoney(specialRewardlist.m_nMoney);
                    m_GlobItemArr[index].gameObject.SetActive(true);
                    ++index;
                }
                if (specialRewardlist.m_nBindMoney > 0)
                {
                    m_GlobItemArr[index].InitMbindcoin(specialRewardlist.m_nBindMoney);
                    m_GlobItemArr[index].gameObject.SetActive(true);
                    ++index;
                }
                List<RewardItemElem> listItems = specialRewardlist.m_ListRewardItems;
                int length = listItems.Count;
                // Slots still free after the money entries; item rewards past this count are not
                // shown.
                int leftNumber = m_GlobItemArr.Length - index;
                if (length > leftNumber)
                {
                    length = leftNumber;
                }
                for (int i = 0; i < length; ++i)
                {
                    m_GlobItemArr[index].InitGlobItem(listItems[i]);
                    m_GlobItemArr[index].gameObject.SetActive(true);
                    ++index;
                }

                if (index > 0)
                {
                    m_SpecialRewardTitle.SetActive(true);
                }
                else
                {
                    m_SpecialRewardTitle.SetActive(false);
                }
            }
            else
            {
                Debug.LogError("m_GlobItemArr is null, you may not create items.");
            }
        }
        else
        {
            Debug.LogError("Function GlobUI_GoodsItem's parameter is null.");
        }
    }

    /// <summary>
    /// Builds the end reward slots once; if the array already exists it returns untouched, so later
    /// changes to m_EndRewardSize have no effect. Each copy takes the prefab's position and
    /// rotation, gets its fonts set and is added to the grid with a zero offset. A copy lacking
    /// CatTreasure_EndRewardItem is destroyed, and its slot stays null.
    /// </summary>
    private void CreatEndRewardItem()
    {
        if (m_EndRewardPrefab != null)
        {
            if (m_TraesureEndItemArr == null)
            {
                if (m_EndRewardGrid != null)
                {
                    m_TraesureEndItemArr = new CatTreasure_EndRewardItem[m_EndRewardSize];
                    GameObject tmpItemObj = null;
                    CatTreasure_EndRewardItem tmpItem = null;

                    for (byte num = 0; num < m_EndRewardSize; ++num)
                    {
                        tmpItemObj = GameObject.Instantiate(m_EndRewardPrefab, m_EndRewardPrefab.transform.position, m_EndRewardPrefab.transform.rotation) as GameObject;

                        GlobalFunc.SetFont(tmpItemObj);

                        tmpItem = tmpItemObj.GetComponent<CatTreasure_EndRewardItem>();
                        if (tmpItem != null)
                        {
                            if (m_EndRewardGrid != null)
                            {
                                m_EndRewardGrid.AddItemToGrid(tmpItemObj, Vector3.zero);
                            }
                            else
                            {
                                Debug.LogWarning("Lost the reference of UISimpleGrid.");
                            }

                            m_TraesureEndItemArr[num] = tmpItem;
                        }
                        else
                        {
                            Debug.LogError("Can't find CatTreasure_EndRewardItem component in the instantiate of tmpItem.");
                            if (tmpItemObj != null)
                            {
                                GameObject.Destroy(tmpItemObj);
                            }
                        }
                    }
                }
                else
                {
                    Debug.LogWarning("Lost the reference of UISimpleGrid in CatTreasureRewardCtrl.");
                }
            }
        }
        else
        {
            Debug.LogWarning("m_EndRewardPrefab is null, you may lose the reference in CatTreasureRewardCtrl.");
        }
    }

    /// <summary>
    /// Same one-time build as CreatEndRewardItem, but creates GlobUI_GoodsItem slots under the
    /// special grid, sized by m_SpecialRewardSize.
    /// </summary>
    private void CreatSpecialRewardItem()
    {
        if (m_SpecialPrefab != null)
        {
            if (m_GlobItemArr == null)
            {
                if (m_SpecialRewardGrid != null)
                {
                    m_GlobItemArr = new GlobUI_GoodsItem[m_SpecialRewardSize];
                    GameObject tmpItemObj = null;
                    GlobUI_GoodsItem tmpItem = null;

                    for (byte num = 0; num < m_SpecialRewardSize; ++num)
                    {
                        tmpItemObj = GameObject.Instantiate(m_SpecialPrefab, m_SpecialPrefab.transform.position, m_SpecialPrefab.transform.rotation) as GameObject;

                        GlobalFunc.SetFont(tmpItemObj);

                        tmpItem = tmpItemObj.GetComponent<GlobUI_GoodsItem>();
                        if (tmpItem != null)
                        {
                            if (m_SpecialRewardGrid != null)
                            {
                                m_SpecialRewardGrid.AddItemToGrid(tmpItemObj, Vector3.zero);
                            }
                            else
                            {
                                Debug.LogWarning("Lost the reference of UISimpleGrid.");
                            }

                            m_GlobItemArr[num] = tmpItem;
                        }
                        else
                        {
                            Debug.LogError("Can't find GlobUI_GoodsItem component in the instantiate of tmpItem.");
                            if ( tmpItemObj != null )
                            {
                                GameObject.Destroy(tmpItemObj);
                            }
                        }
                    }
                }
                else
                {
                    Debug.LogWarning("Lost the reference of UISimpleGrid in CatTreasureRewardCtrl.");
                }
            }
        }
        else
        {
            Debug.LogWarning("m_SpecialPrefab is null, you may lose the reference in CatTreasureRewardCtrl.");
        }
    }

    private void HideAllItems()
    {
        if (m_TraesureEndItemArr != null)
        {
            for (int i = 0; i < m_TraesureEndItemArr.Length; ++i)
            {
                m_TraesureEndItemArr[i].gameObject.SetActive(false);
            }
        }
    }

    private void HideAllSpecialItems()
    {
        if (m_GlobItemArr != null)
        {
            for (int i = 0; i < m_GlobItemArr.Length; ++i)
            {
                m_GlobItemArr[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Confirm handler: starts the gold fly effect, clears the stored end reward info, hides all
    /// slots and closes the popup. The slots are kept for the next ShowRewardUI.
    /// </summary>
    private void OnClickConfirm()
    {
        if (m_GoldFlyEffect != null)
        {
            m_GoldFlyEffect.SetActive(true);
        }

        CatTreasureData.ClearEndRewardInfo();
        HideAllItems();
        HideAllSpecialItems();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Drops both slot arrays so the next show rebuilds them; the slot objects already in the grids
    /// are not destroyed here.
    /// </summary>
    private void ClearRewardCtrl()
    {
        m_TraesureEndItemArr = null;
        m_GlobItemArr = null;
    }
    #endregion   

    #region Private Field
    /// <summary>
    /// Null until the first show creates it; reused afterwards.
    /// </summary>
    private CatTreasure_EndRewardItem[] m_TraesureEndItemArr;
    private GlobUI_GoodsItem[] m_GlobItemArr;
    #endregion
}
