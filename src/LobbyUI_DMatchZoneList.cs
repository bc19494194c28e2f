/*
 * Builds the lantern-zone list on the first Update after zone data exists. It sorts the zones by
 * index and adds each activated, nonzero zone whose fashion requirement the player meets; zone 1
 * is always added and becomes the dock item. After building, it scrolls to the start zone.
 * OpenZoneList uses the same deferral as the mode list: before the build it only stores the zone,
 * and m_bIgnore keeps zone 1 from replacing it. Animation finish events switch the panel on and
 * off.
 */
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Network.Lantern;
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UISimpleGrid))]
public class LobbyUI_DMatchZoneList : MonoBehaviour
{
    [SerializeField]
    LobbyUI_DMatchApply m_MatchApply = null;

    [SerializeField]
    UIPanel m_PanelZone = null;

    [SerializeField]
    UIDraggablePanel m_DragPanel;

    [SerializeField]
    UISimpleGrid m_SimpleGrid;

    [SerializeField]
    Transform m_TransDock = null;

    [SerializeField]
    GameObject m_GoPrebElem = null;

    [SerializeField]
    Vector3 m_VecShifting = Vector3.zero;

    /// <summary>
    /// m_bStart is never reset, so the list is built only once.
    /// </summary>
    bool m_bStart;
    bool m_bIgnore;
    byte m_nStartZoneID;
    byte m_nDockZoneID;

    /// <summary>
    /// This refers to the same List object as LanternData.m_InstanceZoneList, so the sort below
    /// reorders the shared data.
    /// </summary>
    List<LanternInstanceZoneBriefInfo> mZoneList;
    LanternInstanceZoneBriefInfo mTmpInfo;

    PlayerBase mMainPlayer;

    void Update()
    {
        if(LanternData.m_InstanceZoneList.Count > 0 && m_bStart == false)
        {
            // Set before the null checks, so a missing prefab or grid is never retried.
            m_bStart = true;

            if (m_GoPrebElem != null && m_SimpleGrid != null)
            {
                mZoneList = LanternData.m_InstanceZoneList;
                mZoneList.Sort(delegate(LanternInstanceZoneBriefInfo a, LanternInstanceZoneBriefInfo b)
                {
                    return a.m_ZoneIndex.CompareTo(b.m_ZoneIndex);
                });


                // With no main player or attributes, the value stays 0, and only zone 1 passes the
                // fashion test below.
                int curFashionValue = 0;
                mMainPlayer = CommonLogicData.MainPlayer;
                if(mMainPlayer != null && mMainPlayer.RoleAttr != null)
                {
                    curFashionValue = (int)mMainPlayer.RoleAttr.FashionValue;
                }

                for(int i=0;i<mZoneList.Count;++i)
                {
                    mTmpInfo = mZoneList[i];
                    if(mTmpInfo != null)
                    {
                        // Zone 0 and zones not yet activated never appear.
                        if(mTmpInfo.m_ZoneIndex == 0 || mTmpInfo.m_HasActivated == false)
                        {
                            continue;
                        }

                        bool bFirst = (mTmpInfo.m_ZoneIndex == 1) ? true : false;
                        // For example, with a fashion value of 500, a zone needing 800 is skipped
                        // and one needing 300 is added, while zone 1 is added regardless.
                        if(bFirst || curFashionValue >= mTmpInfo.m_ZoneFashionValue)
                        {
                            AddZoneItem(mTmpInfo.m_ZoneIndex, mTmpInfo.m_ZoneName, bFirst);
                        }
                    }
                }

                // If zone 1 was not added, the dock and start IDs can both stay 0, and no scroll
                // happens.
                RelocateMode(m_nStartZoneID);
            }
        }
    }
    
    void AddZoneItem(byte zoneID, string zoneName, bool bFirst)
    {
        GameObject go = Instantiate(m_GoPrebElem, m_GoPrebElem.transform.localPosition, m_GoPrebElem.transform.localRotation) as GameObject;

        if(go != null)
        {
            LobbyUI_DMatchZoneItem itemScript = go.GetComponent<LobbyUI_DMatchZoneItem>();
            if (itemScript != null)
            {
                m_SimpleGrid.AddItemToGrid(go, m_VecShifting);

                itemScript.SetZone(zoneID, zoneName);
                itemScript.SetMatchApply(m_MatchApply);

                if(bFirst)
                {
                    m_nDockZoneID = itemScript.ZoneID;

                    if(m_bIgnore == false)
                    {
                        m_nStartZoneID = m_nDockZoneID;
                    }
                }
            }
            else
            {
                // An instance without a LobbyUI_DMatchZoneItem is destroyed rather than added to
                // the grid.
                Destroy(go);
            }
        }
    }

    void RelocateMode(byte zoneID)
    {
        // Asking for the zone already at the dock skips the scroll.
        if (m_nDockZoneID != zoneID)
        {
            foreach (Transform child in transform)
            {
                var itemScript = child.GetComponent<LobbyUI_DMatchZoneItem>();
                if (itemScript != null && itemScript.ZoneID == zoneID)
                {
                    // 搞定当前中间item的位置
                    Vector3 startPosition = m_DragPanel.cachedTransform.InverseTransformPoint(child.position);
                    // 获得显示视图中心地点
                    Vector3 endPosition = m_DragPanel.cachedTransform.InverseTransformPoint(m_TransDock.position);
                    Vector3 offset = endPosition - startPosition;

                    m_DragPanel.MoveRelative(offset);
                    // Clamping can leave an item short of the dock, but the dock ID is still
                    // updated.
                    m_DragPanel.RestrictWithinBounds(true);

                    m_nDockZoneID = zoneID;
                }
            }
        }
    }
    public void OpenZoneList(byte zoneID)
    {
        m_PanelZone.gameObject.SetActive(true);

        if (m_bStart)
        {
            RelocateMode(zoneID);
        }
        else
        {
            // Deferred until Update builds the items, which then scrolls to this zone.
            m_bIgnore = true;
            m_nStartZoneID = zoneID;
        }
    }

    void OnTanchuFinishEvent()
    {
        SetPanelState(true);
    }

    void OnSuojinFinishEvent()
    {
        SetPanelState(false);
    }

    public void SetPanelState(bool state)
    {
        m_PanelZone.enabled = state;
    }
}
