/*
 * Builds and scrolls the star reward strip. Start instantiates one item per LanternData star
 * reward between a left and a right spacer block, records the first item as docked and then
 * scrolls to the current index. InitRewardList may be called before Start; it then only stores the
 * index, and m_bNeedIgnore keeps Start from overwriting it with the first item. MoveToScene shifts
 * the drag panel so the chosen item sits at the dock transform, and records it as both docked and
 * current.
 */
using System.Collections.Generic;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Network.Lantern;
using UnityEngine;

public class LanternStarRewardList : MonoBehaviour
{
    [SerializeField]
    private UIDraggablePanel m_DragPanel;
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;
    [SerializeField]
    private Transform m_TransDock;

    [SerializeField]
    private GameObject m_GoRewardPrefab;

    [SerializeField]
    private GameObject m_GoBlockLeft;
    [SerializeField]
    private GameObject m_GoBlockRight;

    private bool m_bHasStart;
    /// <summary>
    /// Set when an index was requested before Start, so Start must keep that index as current.
    /// </summary>
    private bool m_bNeedIgnore;
    private byte m_nCurRewardIndex;
    /// <summary>
    /// Index of the item currently at the dock position; MoveToScene does nothing when asked for
    /// this same index.
    /// </summary>
    private byte m_nDockRewardIndex;
    private List<LanternStarRewardItem> m_ListRewardItems = new List<LanternStarRewardItem>();

    public byte CurRewardIndex
    {
        get
        {
            return this.m_nCurRewardIndex;
        }
    }

    public byte DockRewardIndex
    {
        get
        {
            return this.m_nDockRewardIndex;
        }
        set
        {
            this.m_nDockRewardIndex = value;
        }
    }

    public void InitRewardList(byte rewardIndex)
    {
        if (this.m_bHasStart)
        {
            this.MoveToScene(rewardIndex);
        }
        else
        {
            this.m_bNeedIgnore = true;
            this.m_nCurRewardIndex = rewardIndex;
        }
    }

    /// <summary>
    /// Updates only the first item whose RewardIndex matches; items with no match are left as they
    /// are.
    /// </summary>
    public void RefreshRewardList(byte rewardIndex, LanternStarRewardInfo rewardInfo)
    {
        int tempCount = this.m_ListRewardItems.Count;
        for (int tempIndex = 0; tempIndex < tempCount; tempIndex++)
        {
            LanternStarRewardItem tempRewardItem = this.m_ListRewardItems[tempIndex];
            if (tempRewardItem != null)
            {
                if (tempRewardItem.RewardIndex == rewardIndex)
                {
                    tempRewardItem.InitRewardItem(rewardInfo);
                    break;
                }
            }
            else
            {
                Debug.LogError("LanternStarRewardList RefreshRewardList failed.LanternStarRewardItem can not be null.");
            }
        }
    }

    public void MoveToScene(byte rewardIndex)
    {
        if (this.m_nDockRewardIndex != rewardIndex)
        {
            // Iterates grid objects, including the spacer blocks; those have no
            // LanternStarRewardItem and are skipped by the null check.
            List<GameObject> tempRewardItemList = this.m_SimpleGrid.GridItems;
            int tempRewardItemCount = tempRewardItemList.Count;
            for (int tempIndex = 0; tempIndex < tempRewardItemCount; tempIndex++)
            {
                GameObject tempGoRewardItem = tempRewardItemList[tempIndex];
                if (tempGoRewardItem != null)
                {
                    LanternStarRewardItem tempRewardItem = tempGoRewardItem.GetComponent<LanternStarRewardItem>();
                    if (tempRewardItem != null)
                    {
                        if (tempRewardItem.RewardIndex == rewardIndex)
                        {
                            //  Convert the item and dock positions relative to the scrollView.          
                            Vector3 tempPt1 = this.m_DragPanel.cachedTransform.InverseTransformPoint(tempGoRewardItem.transform.position);

                            Vector3 tempPt2 = this.m_DragPanel.cachedTransform.InverseTransformPoint(this.m_TransDock.position);


                            //  Snap to our destination by the difference    
                            Vector3 tempPlus = tempPt2 - tempPt1;

                            // Example: item at local x 300 and dock at x 100 gives a shift of
                            // -200, moving the item onto the dock; the bounds restriction
                            // afterwards can leave edge items short of the dock.
                            this.m_DragPanel.MoveRelative(tempPlus, false);
                            this.m_DragPanel.RestrictWithinBounds(true);

                            this.m_nDockRewardIndex = rewardIndex;
                            this.m_nCurRewardIndex = this.m_nDockRewardIndex;

                            break;
                        }
                    }
                }
                else
                {
                    Debug.LogError("LanternStarRewardList MoveToScene failed.LanternStarRewardItem can not be null.");
                }
            }
        }
    }

    private void Start()
    {
        // Set first so InitRewardList calls made during or after Start scroll immediately instead
        // of being stored.
        this.m_bHasStart = true;
        if (this.m_GoRewardPrefab != null && this.m_SimpleGrid != null)
        {
            bool tempNeedDock = true;
            List<LanternStarRewardInfo> tempRewardList = LanternData.m_StarRewardList;
            // The spacer blocks are added before and after the items, and their scale is forced
            // back to 1 after adding.
            this.m_SimpleGrid.AddItemToGrid(this.m_GoBlockLeft);
            this.m_GoBlockLeft.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            int tempCount = tempRewardList.Count;
            for (int tempIndex = 0; tempIndex < tempCount; tempIndex++)
            {
                GameObject tempItemObj = (GameObject)GameObject.Instantiate(this.m_GoRewardPrefab
                    , this.m_GoRewardPrefab.transform.position, this.m_GoRewardPrefab.transform.rotation);

                if (tempItemObj != null)
                {
                    LanternStarRewardItem tempItem = tempItemObj.GetComponent<LanternStarRewardItem>();
                    if (tempItem != null)
                    {
                        this.m_SimpleGrid.AddItemToGrid(tempItemObj);
                        tempItem.InitRewardItem(tempRewardList[tempIndex]);
                        this.m_ListRewardItems.Add(tempItem);

                        // Only the first successfully created item becomes the initial dock;
                        // current follows it unless an earlier InitRewardList call set it.
                        if (tempNeedDock)
                        {
                            tempNeedDock = false;
                            this.m_nDockRewardIndex = tempItem.RewardIndex;
                            if (!this.m_bNeedIgnore)
                            {
                                this.m_nCurRewardIndex = this.m_nDockRewardIndex;
                            }
                        }

                        GlobalFunc.SetFont(tempItem.gameObject);
                    }
                    else
                    {
                        // Instances without the item component are destroyed and not added to the
                        // grid.
                        GameObject.Destroy(tempItemObj);
                    }
                }
            }
            this.m_SimpleGrid.AddItemToGrid(this.m_GoBlockRight);
            this.m_GoBlockRight.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            // If current equals the first item's index, this is a no-op because that item is
            // already recorded as docked.
            this.MoveToScene(this.m_nCurRewardIndex);
        }
    }
}
