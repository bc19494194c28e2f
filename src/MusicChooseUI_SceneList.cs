/*
 * Fills a grid with one row per scene from SceneDataMgr, records the first and last scene IDs, and
 * scrolls the draggable panel so a chosen scene's row sits at the dock. SelectScene may be called
 * before Start runs. In that case the ID is held and applied once Start has built the rows.
 * CheckScene uses the stored first and last IDs to pick which arrow indicators show. The Reset and
 * Release calls pass through to each row.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Scene;
using static PrideLor.Client.Data.StaticData;

public class MusicChooseUI_SceneList : MonoBehaviour
{
    [SerializeField]
    private UIDraggablePanel m_ParentPanel;
    [SerializeField]
    private UISimpleGrid m_Grid;
    [SerializeField]
    private Transform m_Dock;
    [SerializeField]
    private GameObject m_ElemPreb;
    [SerializeField]
    private UISprite m_LeftArrow;
    [SerializeField]
    private UISprite m_RightArrow;
    [SerializeField]
    private GameObject m_BothArrow;

    /// <summary>
    /// Set at the top of Start; until then SelectScene only stores its request.
    /// </summary>
    private bool mStart = false;
    private bool mIgnore = false;
    private int mStartSceneID = 0; //初始场景ID

    /// <summary>
    /// ID of the scene last moved to the dock. MoveToScene skips a request for the same ID, and 0
    /// means none yet.
    /// </summary>
    private int mDockSceneID = 0; //展示台的场景ID
    private int mFirstScene = 0; //第一个场景ID
    private int mLastScene = 0; //最后一个场景ID

    /// <summary>
    /// A row per scene of the scene table; the scene asked for before this goes to the dock.
    /// </summary>
    void Start()
    {
        mStart = true;

        if (m_ElemPreb != null && m_Grid != null)
        {
            foreach (CSceneInfo scene in SceneDataMgr.GetAllScene())
            {
                GameObject elem = (GameObject)Instantiate(m_ElemPreb, m_ElemPreb.transform.position, m_ElemPreb.transform.rotation);
                MusicChooseUI_SceneItem item = elem.GetComponent<MusicChooseUI_SceneItem>();
                if (item != null)
                {
                    m_Grid.AddItemToGrid(elem);
                    item.InitScene(scene);
                }
                else
                {
                    // A copy without a scene item component is discarded, so every row Start adds
                    // to the grid has one.
                    Destroy(elem);
                }
            }

            // Runs after all rows are in the grid, since it reads the first and last grid items.
            SetScene();

            if (mIgnore)
            {
                MoveToScene(mStartSceneID);
            }
        }
    }

    /// <summary>
    /// Reads the scene IDs of the first and last grid items. With an empty grid both keep their
    /// previous values, 0 at first.
    /// </summary>
    private void SetScene()
    {
        List<GameObject> items = m_Grid.GridItems;
        if (items.Count > 0)
        {
            //设置FirstScene为第一个场景
            int index = 0;
            if (items[index] != null)
            {
                MusicChooseUI_SceneItem sitem = items[index].GetComponent<MusicChooseUI_SceneItem>();
                if (sitem != null)
                {
                    mFirstScene = sitem.SceneID;
                }
            }

            //设置LastScene为最后一个场景
            index = items.Count - 1;
            if (items[index] != null)
            {
                MusicChooseUI_SceneItem sitem = items[index].GetComponent<MusicChooseUI_SceneItem>();
                if (sitem != null)
                {
                    mLastScene = sitem.SceneID;
                }
            }
        }
    }

    public void CheckScene(int sceneid)
    {
        // The first-scene test wins, so with a single scene (first equals last) only the right
        // arrow shows. With an empty list both IDs are 0, so scene 0 also lands here.
        if (sceneid == mFirstScene)
        {
            m_BothArrow.SetActive(false);
            m_LeftArrow.gameObject.SetActive(false);
            m_RightArrow.gameObject.SetActive(true);
        }
        else if (sceneid == mLastScene)
        {
            m_BothArrow.SetActive(false);
            m_LeftArrow.gameObject.SetActive(true);
            m_RightArrow.gameObject.SetActive(false);
        }
        else
        {
            m_BothArrow.SetActive(true);
            m_LeftArrow.gameObject.SetActive(false);
            m_RightArrow.gameObject.SetActive(false);
        }
    }

    public void RevertSceneList()
    {
        // Clearing the docked ID lets the next MoveToScene move again, even to the scene already
        // docked.
        mDockSceneID = 0;
    }

    public void ResetSceneList()
    {
        List<GameObject> items = m_Grid.GridItems;
        for (int i = 0; i < items.Count; i++)
        {
            MusicChooseUI_SceneItem item = items[i].GetComponent<MusicChooseUI_SceneItem>();
            if (item != null)
            {
                item.ResetScene();
            }
        }
    }

    public void ReleaseSceneList()
    {
        List<GameObject> items = m_Grid.GridItems;
        for (int i = 0; i < items.Count; i++)
        {
            MusicChooseUI_SceneItem item = items[i].GetComponent<MusicChooseUI_SceneItem>();
            if (item != null)
            {
                item.ReleasScene();
            }
        }
    }

    /// <summary>
    /// Shifts the panel by the gap between the matching child row and the dock, both taken in the
    /// panel's local space. For example, a row at local x 300 with the dock at x 100 gives a shift
    /// of -200. RestrictWithinBounds then keeps the panel inside its bounds, so rows near the ends
    /// may stop short of the dock. If no child matches, nothing moves.
    /// </summary>
    private void MoveToScene(int sceneID)
    {
        if (mDockSceneID != sceneID)
        {
            foreach (Transform child in this.transform)
            {
                MusicChooseUI_SceneItem item = child.GetComponent<MusicChooseUI_SceneItem>();
                if (item != null && item.SceneID == sceneID)
                {
                    Vector3 currentPos = m_ParentPanel.cachedTransform.InverseTransformPoint(child.position);
                    Vector3 destPos = m_ParentPanel.cachedTransform.InverseTransformPoint(m_Dock.position);
                    Vector3 diff = destPos - currentPos;
                    m_ParentPanel.MoveRelative(diff, false);
                    m_ParentPanel.RestrictWithinBounds(true);
                    mDockSceneID = sceneID;
                    break;
                }
            }
        }//end if
    }

    /// <summary>
    /// Before Start has run the rows don't exist, so the request is stored and replayed at the end
    /// of Start.
    /// </summary>
    public void SelectScene(int sceneID)
    {
        if (mStart)
        {
            MoveToScene(sceneID);
        }
        else
        {
            mIgnore = true;
            mStartSceneID = sceneID;
        }
    }

    void OnDisable()
    {
        // Removing a SpringPanel left on the panel stops any spring motion still running when the
        // list is disabled.
        SpringPanel spring = m_ParentPanel.gameObject.GetComponent<SpringPanel>();
        if (spring != null)
        {
            UnityEngine.GameObject.Destroy(spring);
        }
    }
}
