/*
 * Builds the handbook library of cloth-effect suits and drives the preview of the selected suit.
 * Show pairs each suit from the static data manager with the main player's handbook progress,
 * keeps the resulting records in a linked list, and hands a separate list of the same records to
 * the grid. Items call ShowSuitEffectPreview when picked; it moves the highlight, stops any
 * running preview load, releases the texture named in mTextName and starts the ShowPreview
 * coroutine. Hide clears the selected id and releases the preview texture. The detail button
 * passes the current suit's linked-list node, not just the record, to the handbook controller.
 */
using PrideLor.Client.Data.Cloth;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Cloth;
using PrideLor.Client.Network.Player;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClothEffect_LibraryCtrl : NetMonoBehaviour
{
    [SerializeField]
    private ClothEffect_LibraryGrid m_LibraryGrid;

    [SerializeField]
    private HandbookUI_ClothEffectCtrl m_ClothEffectCtrl;

    [SerializeField]
    private UILabel m_LabelSuitName;

    [SerializeField]
    private UITexture m_TexturePreview;

    [SerializeField]
    private PlayMakerFSM m_ItemCountFSM;

    [SerializeField]
    private GameObject m_LoadingTexture;

    /// <summary>
    /// Suit id shown in the preview, with 0 after Hide. IsCurSuit compares against it, so items
    /// rebuilt while paging can restore their highlight.
    /// </summary>
    private uint mCurrentSelectedSuit;

    /// <summary>
    /// Name of the preview texture currently requested from UIWndLoader, or empty. ReleaseTexture
    /// uses it to free that texture.
    /// </summary>
    private string mTextName = string.Empty;

    private ClothEffect_LibraryItem m_CurrentSelectedItem;

    /// <summary>
    /// Rebuilt on every Show in the same order as the grid's list. OnClickDetail searches it for
    /// the current record.
    /// </summary>
    private LinkedList<ClothEffectSuitData> m_LinkedList = new LinkedList<ClothEffectSuitData>();

    private ClothEffectSuitData mCurrentSuitData;

    /// <summary> 优化注释:
	/// Show. 
	/// </summary>
	public void Show()
    {
        gameObject.SetActive(true);
        // Cleared first so that repeated Show calls do not append a second copy of every suit.
        m_LinkedList.Clear();

        PlayerBase t_Player = CommonLogicData.MainPlayer;
        // Without a main player the panel stays active, but the grid is not refreshed and the
        // linked list stays empty.
        if (t_Player == null)
        {
            Debug.LogError("ClothEffect_LibraryCtrl Show, NewPlayer can not be null.");
            return ;
        }

        List<ClothEffectSuitData> t_DataList = new List<ClothEffectSuitData>();
        ClothEffectStaticDataMgr t_StaticMgr = EffectInfoMgr.m_ClothEffectStaticDataMgr;
        List<ClothEffectSuitInfo> infoList = t_StaticMgr.ListSuitInfo();
        for (int i = 0; i < infoList.Count; i++)
        {
            // Each entry is looked up again by its suit id before being merged with the progress
            // for that id.
            ClothEffectSuitInfo t_Info = t_StaticMgr.GetSuitInfoBySuitId(infoList[i].m_SuitID);
            ClothEffectHandbookProgress t_Progress = t_Player.RoleItem.GetClothEffectHandbookcProgress(infoList[i].m_SuitID);
            ClothEffectSuitData t_Data = ClothEffectData.GetSuitData(t_Info, t_Progress);
            t_DataList.Add(t_Data);
            m_LinkedList.AddLast(t_Data);
        }

        // The grid copies this list into its own, so the two lists hold the same records in the
        // same order.
        m_LibraryGrid.RefreshSuitGrid(t_DataList);
    }

    /// <summary> 优化注释:
	/// Hide. 
	/// </summary>
	public void Hide()
    {
        gameObject.SetActive(false);
        // Resetting to 0 means that picking the previously shown suit after reopening runs the
        // full preview path again.
        mCurrentSelectedSuit = 0;

        ReleaseTexture();
    }

    /// <summary> 优化注释:
	/// ShowSuitEffectPreview.
	/// </summary>
    public void ShowSuitEffectPreview(ClothEffect_LibraryItem item)
    {
        if (item != null && item.SuitData != null)
        {
            // Re-picking the suit already shown skips the reload; only the stored id is written
            // again.
            if (mCurrentSelectedSuit != item.SuitData.SuitInfo.ID)
            {
                if (m_CurrentSelectedItem != null)
                {
                    m_CurrentSelectedItem.IsSelected = false;
                }

                item.IsSelected = true;
                m_CurrentSelectedItem = item;

                // The coroutine is stopped by its string name, which matches how it is started
                // below. The texture is released before the restart, so mTextName is empty when
                // the new load checks it.
                StopCoroutine("ShowPreview");
                ReleaseTexture();
                StartCoroutine("ShowPreview", item.SuitData);
                mCurrentSuitData = item.SuitData;
            }

            // Written on both branches, so it always ends equal to the picked item's suit id.
            mCurrentSelectedSuit = item.SuitData.SuitInfo.ID;
        }		
    }

    public bool IsCurSuit(uint suitId)
    {
        return mCurrentSelectedSuit == suitId;
    }

    /// <summary> 优化注释:
	/// OnDrag.
	/// </summary>
	public void OnDragItem()
    {
        if (m_ItemCountFSM != null)
        {
            // Sends the "ShowPage" event to the FSM on every drag callback an item forwards.
            m_ItemCountFSM.SendEvent("ShowPage");
        }
    }

    private IEnumerator ShowPreview(ClothEffectSuitData suitData)
    {
        m_LabelSuitName.text = suitData.SuitInfo.m_strName;
        // A load happens only when the preview name is non-empty and differs from mTextName.
        // Otherwise only the suit name label changes.
        if (!mTextName.Equals(suitData.SuitInfo.m_strPreviewTex) && !string.IsNullOrEmpty(suitData.SuitInfo.m_strPreviewTex))
        {
            // The widget is hidden while it has no texture, so an empty preview is not shown
            // during the load.
            if (m_TexturePreview.mainTexture == null)
            {
                m_TexturePreview.gameObject.SetActive(false);
            }
            // The name is recorded before loading, so ReleaseTexture can free it even if the
            // coroutine is stopped partway through.
            mTextName = suitData.SuitInfo.m_strPreviewTex;
            EnableLoadingTexture(true);
            IEnumerator itor = UIWndLoader.LoadTexture(suitData.SuitInfo.m_strPreviewTex);
            // Steps the loader's enumerator by hand and waits one frame between steps until it
            // reports no more steps.
            while (itor.MoveNext())
            {
                yield return null;
            }
            Texture tex = UIWndLoader.GetTexture(suitData.SuitInfo.m_strPreviewTex);
            if (tex != null)
            {
                m_TexturePreview.mainTexture = tex;
                m_TexturePreview.gameObject.SetActive(true);
            }
            else
            {
                // If no texture is available after loading, the preview stays hidden, but
                // mTextName still names the texture for the next release.
                m_TexturePreview.gameObject.SetActive(false);
            }
            EnableLoadingTexture(false);
        }	
    }

    private void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    private void ReleaseTexture()
    {
        // Clears the widget before releasing the loader's texture, then empties the name so the
        // next ShowPreview loads again.
        m_TexturePreview.gameObject.SetActive(false);
        m_TexturePreview.mainTexture = null;
        if (!string.IsNullOrEmpty(mTextName))
        {
            UIWndLoader.ReleaseTexture(mTextName);
        }
        mTextName = string.Empty;
    }

    /// <summary> 优化注释:
	/// OnClickClose.
	/// </summary>
	private void OnClickClose()
    {
        Hide();
    }

    /// <summary> 优化注释:
	/// OnClickDetail.
	/// </summary>
	private void OnClickDetail()
    {
        if (mCurrentSuitData != null)
        {
            // LinkedList.Find returns the first node whose value equals the current record under
            // the default comparer, or null. A null result sends nothing.
            var findNode = m_LinkedList.Find(mCurrentSuitData);
            if (findNode != null)
            {
                m_ClothEffectCtrl.ShowDetailPreview(findNode);
            }
        }
    }
}
