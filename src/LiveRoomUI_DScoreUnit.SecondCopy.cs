/*
 * Fills one cell of a paged overlapped grid with a page of live-room score entries. When the cell
 * is created, it finds the score controller and score list among its parents and clones ScoreCount
 * item prefabs into its simple grid. Selecting or refreshing the cell marks the list as loading
 * and asks the controller to search for this cell. The controller answers through InitScores,
 * which fills the leading items, records the page and syncs the parent grid. OnCellShow and
 * OnCellHide use the shared mShowCount to decide which item slots are visible, and hiding also
 * cancels the pending search.
 */
using UnityEngine;
using System.Collections.Generic;

using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Network.Room;


[RequireComponent(typeof(UISimpleGrid))]
public class LiveRoomUI_DScoreUnit : UIOverlappedCell
{
    /// <summary>
    /// Number of item slots this cell creates. Awake raises values below 1 to 1.
    /// </summary>
    [SerializeField]
    private int ScoreCount = 4;
    [SerializeField]
    private GameObject m_RoomPrefab = null;
    [SerializeField]
    private UISimpleGrid m_SimpleGrid = null;
    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;
    /// <summary>
    /// Number of leading slots filled by the last InitScores. Refresh and hide reset it to 0, so
    /// OnCellShow hides every slot until new data arrives.
    /// </summary>
    private int mShowCount = 0;
    
    private LiveRoomUI_DScoreItem[] mScoreArr = null;
    private LiveRoomScoreUI_Ctrl mLiveRoomScoreControl = null;
    private LiveRoomUI_DScoreList mRoomList = null;

    public int ScorePage
    {
        // Holds 0 until OnCellShow or InitScores assigns a real page, because OnCellCreate and
        // OnCellHide both reset mCellIndex to 0.
        get { return mCellIndex; }
    }

    private void Awake()
    {
        if( ScoreCount < 1 )
        {
            ScoreCount = 1;
        }
    }

    private void OnDestroy()
    {
        // Drops this cell's outstanding search so the controller does not answer for a destroyed
        // cell.
        if( mLiveRoomScoreControl != null )
        {
            mLiveRoomScoreControl.DestorySearch(this);
        }
    }

    private void CreateScores()
    {
        // Destroys any items from an earlier call before cloning new ones. The array is allocated
        // only once, with the ScoreCount in effect at that time.
        if( mScoreArr != null )
        {
            for( int i = 0; i < mScoreArr.Length; ++i )
            {
                if( null != mScoreArr[i] )
                {
                    Destroy( mScoreArr[i].gameObject );
                    mScoreArr[i] = null;
                }
            }
        }

        if( m_RoomPrefab != null )
        {
            if( mScoreArr == null )
            {
                mScoreArr = new LiveRoomUI_DScoreItem[ ScoreCount ];
            }
            
            for( int i = 0; i < ScoreCount; ++i )
            {
                // Each clone takes the prefab's own position and rotation before the grid places
                // it with the m_Shifting offset.
                GameObject goRoom = (GameObject)Instantiate( m_RoomPrefab, m_RoomPrefab.transform.position, m_RoomPrefab.transform.rotation );
                if( goRoom != null )
                {
                    LiveRoomUI_DScoreItem scoreItem = goRoom.GetComponent<LiveRoomUI_DScoreItem>();
                    if( scoreItem != null )
                    {
                        m_SimpleGrid.AddItemToGrid( goRoom, m_Shifting );
                        mScoreArr[i] = scoreItem;
                    }
                    else
                    {
                        // A clone without a score item component is discarded and its slot stays
                        // null.
                        Destroy( goRoom );
                    }
                }
            }
        }
    }

    private void RequestInit()
    {
        if( mLiveRoomScoreControl != null )
        {
            mLiveRoomScoreControl.RequestSearch( this );
        }
    }

    public override void OnCellCreate( UIOverlappedGrid parent, int nCellIndex )
    {
        mParentGrid = parent;
        // The incoming index is ignored here. The real page arrives later through OnCellShow or
        // InitScores.
        mCellIndex = 0;

        mLiveRoomScoreControl = NGUITools.FindInParents<LiveRoomScoreUI_Ctrl>( gameObject );
        mRoomList = NGUITools.FindInParents<LiveRoomUI_DScoreList>( gameObject );

        CreateScores();
    }

    public override void OnCellSelect( int nCellIndex )
    {
        // A search is requested only when the index matches the one this cell holds. Any other
        // index is just logged.
        if( nCellIndex == mCellIndex )
        {
            if( mRoomList != null )
            {
                mRoomList.Loading = true;
            }

            RequestInit();
        }
        else
        {
            Debug.LogError( "Overlapped cell select error!" );
        }
    }

    public override void OnCellRefresh( int nCellIndex )
    {
        // Clears and hides every slot before the new request, so no stale rows remain while
        // loading.
        mShowCount = 0;
        for( int i = 0; i < ScoreCount; ++i )
        {
            LiveRoomUI_DScoreItem item = mScoreArr[i].GetComponent<LiveRoomUI_DScoreItem>();
            if( item != null )
            {
                item.ClearScore();
            }

            mScoreArr[i].gameObject.SetActive( false );
        }

        if( nCellIndex == mCellIndex )
        {
            if( mRoomList != null )
            {
                mRoomList.Loading = true;
            }

            RequestInit();
        }
        else
        {
            Debug.LogError( "Overlapped cell refresh error!" );
        }
    }

    public override void OnCellShow( int nCellIndex )
    {
        // Adopts the grid's index and turns loading off. For example, with ScoreCount 4 and
        // mShowCount 2, slots 0 and 1 become active and slots 2 and 3 stay inactive.
        mCellIndex = nCellIndex;

        if( mRoomList != null )
        {
            mRoomList.Loading = false;
        }

        for( int i = 0; i < mShowCount; ++i )
        {
            mScoreArr[i].gameObject.SetActive( true );
        }
        for( int i = mShowCount; i < ScoreCount; ++i )
        {
            mScoreArr[i].gameObject.SetActive( false );
        }
    }

    public override void OnCellHide()
    {
        // Resets the page and fill count, cancels the search, and clears and hides every slot,
        // leaving the cell blank for reuse.
        mCellIndex = 0;
        mShowCount = 0;

        if( mLiveRoomScoreControl != null )
        {
            mLiveRoomScoreControl.DestorySearch(this);
        }

        for( int i = 0; i < ScoreCount; ++i )
        {
            LiveRoomUI_DScoreItem item = mScoreArr[i].GetComponent<LiveRoomUI_DScoreItem>();
            if( item != null )
            {
                item.ClearScore();
            }

            mScoreArr[i].gameObject.SetActive( false );
        }
    }

    public void InitScores( int nCurPage, int nTotalCount, List<LiveRoomScoreInfo> listRooms )
    {
        // Uses the smaller of the slot count and the result count. With 4 slots and 6 rooms, 4 are
        // shown. With 2 rooms, slots 2 and 3 are cleared below. An empty list hides every slot.
        mShowCount = ScoreCount > listRooms.Count ? listRooms.Count : ScoreCount;
        if( mRoomList != null )
        {
            mRoomList.Loading = false;
        }

        for( int i = 0; i < mShowCount; ++i )
        {
            mScoreArr[i].gameObject.SetActive( true );
            LiveRoomUI_DScoreItem item = mScoreArr[i].GetComponent<LiveRoomUI_DScoreItem>();
            if( item != null )
            {
                item.UpdateScore( listRooms[i] );
            }
        }
        for( int i = mShowCount; i < ScoreCount; ++i )
        {
            LiveRoomUI_DScoreItem item = mScoreArr[i].GetComponent<LiveRoomUI_DScoreItem>();
            if( item != null )
            {
                item.ClearScore();
            }

            mScoreArr[i].gameObject.SetActive( false );
        }

        // Stores the answered page as this cell's index, then tells the parent grid the page and
        // total count so it can sync.
        mCellIndex = nCurPage;
        if( mParentGrid != null )
        {
            mParentGrid.SyncCell( nCurPage, nTotalCount );
        }
    }
}
