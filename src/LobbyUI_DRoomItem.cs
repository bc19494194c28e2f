/*
 * Draws one cell of the lobby room list and lets the player enter that room by clicking it. Awake
 * caches the original foreground and background atlas, sprite and scale so the badge fallbacks can
 * restore them. UpdateRoom fills a normal room's labels and, when the room's colour id changes,
 * steps the badge coroutine, which loads decoration atlases on demand and records their names in a
 * list shared by all cells. UpdateLanternRoom fills a lantern room's labels without badges. Both
 * lay out the player icons through SetRoomPlayerSex and mark the cell valid, which ShowRoom and
 * OnRoomClick check; ReleaseAtlas frees the recorded atlases together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data;
using PrideLor.Client.Data.GeneEffect;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;

/// <summary>
/// 歌单游戏房间列表的每个单元格
/// </summary>
public class LobbyUI_DRoomItem : MonoBehaviour
{
	[SerializeField] UILabel m_RoomID;

	[SerializeField] UILabel m_RoomName;

	[SerializeField] UISprite m_RoomLock;

	[SerializeField] UISprite m_RoomStatus;

	[SerializeField] UILabel m_RoomMode;

	[SerializeField] UISprite[] m_RoomPlayer;

	[SerializeField] UISprite m_TopSprite;

	[SerializeField] UISprite m_SpriteTenTimes;

	[SerializeField] UIImageButton m_RoomBG;

	[SerializeField] UISprite m_ForeGround;

    [SerializeField] UISprite m_NumberBackground;

    [SerializeField] UISprite m_RoomNameBackground;

    [SerializeField] UISprite m_ModeBackground;

    [SerializeField] UISprite m_TxtBackground;

    /// <summary>
    /// Original foreground and background look captured in Awake; the badge code falls back to
    /// these when a badge part is absent or its atlas fails to load.
    /// </summary>
    string m_OriFGSpriteName = string.Empty;

    string m_OriBGSpriteName = string.Empty;

    UIAtlas m_OriFGAtlas;

    UIAtlas m_OriBGAtlas;

    Vector3 m_OriBGScale = Vector3.zero;

	/// <summary>
	/// Set by UpdateRoom or UpdateLanternRoom and cleared by ClearRoom; while false, ShowRoom does
	/// nothing and clicks are ignored.
	/// </summary>
	bool m_bValid = false;

	bool m_bHasLock = false;

	bool m_bShowStatus = false;

	/// <summary>
	/// Number of leading player icons SetRoomPlayerSex made visible; ShowRoom uses it to restore
	/// the same icons.
	/// </summary>
	int m_nShownPlayerSlots = 0;

    uint m_nRoomID = 0;

    /// <summary>
    /// Badge id last applied; it starts at 0, so a first room with colour 0 keeps the cached
    /// default look without running the badge coroutine.
    /// </summary>
    byte m_RoomColor = 0;

    LobbyUI_Ctrl m_LobbyCtrl;

    /// <summary>
    /// Static, so it collects atlas names loaded by any cell; ReleaseAtlas releases them all and
    /// empties it.
    /// </summary>
    static List<string> m_atlasNames = new List<string>();

    void Awake()
    {
        m_OriFGAtlas = m_ForeGround.atlas;
        m_OriFGSpriteName = m_ForeGround.spriteName;
        m_OriBGAtlas = m_RoomBG.target.atlas;
        m_OriBGSpriteName = m_RoomBG.target.spriteName;
        // These cached values must be read before any badge change, because every fallback path
        // restores them.
        m_OriBGScale = m_RoomBG.target.cachedTransform.localScale;
    }

    void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }

    /// <summary>
    /// Releases each atlas recorded by any cell, whichever cell loaded it, then clears the list so
    /// later loads are recorded afresh.
    /// </summary>
    public static void ReleaseAtlas()
    {
        int nAtlasCount = m_atlasNames.Count;
        for (int index = 0; index < nAtlasCount; index++)
        {
            UIAtlasLoader.ReleaseUIAtlas(m_atlasNames[index]);
        }
        m_atlasNames.Clear();
    }

	/// <summary>
	/// Reapplies stored visibility: lock and status icons follow the saved flags, and only the
	/// first m_nShownPlayerSlots player icons show. A cleared cell is left as it is.
	/// </summary>
	public void ShowRoom()
	{
		if(m_bValid)
		{
			m_RoomID.gameObject.SetActive(true);
			m_RoomName.gameObject.SetActive(true);
			m_RoomLock.gameObject.SetActive(m_bHasLock);
			m_RoomStatus.gameObject.SetActive(m_bShowStatus);
			m_RoomMode.gameObject.SetActive(true);
			for(int index = 0; index < m_RoomPlayer.Length; index ++)
			{
				m_RoomPlayer[index].gameObject.SetActive(index < m_nShownPlayerSlots);
			}
		}
	}

    /// <summary>
    /// Applies the badge for a colour id in three parts: foreground, button background and text
    /// background. Each part with an atlas name uses the already loaded atlas or loads it, and
    /// falls back to the default look when the name is empty or loading fails; an id with no badge
    /// info resets all three parts to the defaults.
    /// </summary>
    IEnumerator ChangeRoomItemFromRoomBadgeInfo(byte roomBadgeInfoID)
    {
        CRoomBadgeInfo pRoomBadgeInfo = StaticData.EffectInfoMgr.GetRoomBadgeInfoByID(roomBadgeInfoID);
        if (pRoomBadgeInfo != null)
        {
            string strAtlasName = pRoomBadgeInfo.m_Foreground.m_AtalasName;
            if (!string.IsNullOrEmpty(strAtlasName))
            {
                UIAtlas foregroundAtlas = UIAtlasLoader.GetUIAtlas(strAtlasName);
                if (foregroundAtlas == null)
                {
                    // The name is recorded whether or not the load succeeds, here before loading
                    // and in the two later parts after it, so ReleaseAtlas also covers failed
                    // loads.
                    if (!m_atlasNames.Contains(strAtlasName))
                    {
                        m_atlasNames.Add(strAtlasName);
                    }

                    // Steps the loader's enumerator by hand and yields one frame per step, so this
                    // coroutine waits for the load inside the caller's own stepping; the loader's
                    // yielded values are dropped.
                    IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(strAtlasName);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }

                    foregroundAtlas = UIAtlasLoader.GetUIAtlas(strAtlasName);
                }
                if (foregroundAtlas != null)
                {
                    SetAtals(m_ForeGround, foregroundAtlas, pRoomBadgeInfo.m_Foreground.m_SpriteName);
                }
                else
                {
                    SetAtals(m_ForeGround, m_OriFGAtlas, m_OriFGSpriteName);
                    Debug.LogError("Load lobby room item atlas failed." +
                    "Foreground atlas is null." +
                    "RoomBadgeInfoID=" + roomBadgeInfoID);
                }
            }
            else
            {
                SetAtals(m_ForeGround, m_OriFGAtlas, m_OriFGSpriteName);
            }

            strAtlasName = pRoomBadgeInfo.m_Background.m_AtalasName;
            if (!string.IsNullOrEmpty(strAtlasName))
            {
                UIAtlas backgroundAtlas = UIAtlasLoader.GetUIAtlas(strAtlasName);
                if (backgroundAtlas == null)
                {
                    IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(strAtlasName);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }

                    backgroundAtlas = UIAtlasLoader.GetUIAtlas(strAtlasName);
                    if (!m_atlasNames.Contains(strAtlasName))
                    {
                        m_atlasNames.Add(strAtlasName);
                    }
                }

                if (backgroundAtlas != null)
                {
                    SetRoomItemBackground(backgroundAtlas, pRoomBadgeInfo.m_Background.m_SpriteName);
                }
                else
                {
                    SetRoomItemBackground(m_OriBGAtlas, m_OriBGSpriteName, m_OriBGScale);
                    Debug.LogError("Load lobby room item atlas failed." +
                    "Background atlas is null." +
                    "RoomBadgeInfoID=" + roomBadgeInfoID);
                }
            }
            else
            {
                SetRoomItemBackground(m_OriBGAtlas, m_OriBGSpriteName, m_OriBGScale);
            }

            strAtlasName = pRoomBadgeInfo.m_TxtBackground.m_AtalasName;
            if (!string.IsNullOrEmpty(strAtlasName))
            {
                UIAtlas txtBackground = UIAtlasLoader.GetUIAtlas(strAtlasName);
                if (txtBackground == null)
                {
                    IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(strAtlasName);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }

                    txtBackground = UIAtlasLoader.GetUIAtlas(strAtlasName);
                    if (!m_atlasNames.Contains(strAtlasName))
                    {
                        m_atlasNames.Add(strAtlasName);
                    }
                }

                if (txtBackground != null)
                {
                    // A badge text background replaces the three separate label backgrounds with
                    // one sprite; each fallback path shows the three and hides the single one.
                    ShowSprites(false, m_RoomNameBackground.gameObject, m_NumberBackground.gameObject, m_ModeBackground.gameObject);
                    ShowSprites(true, m_TxtBackground.gameObject);
                    m_TxtBackground.atlas = txtBackground;
                    m_TxtBackground.spriteName = pRoomBadgeInfo.m_TxtBackground.m_SpriteName;
                }
                else
                {
                    ShowSprites(true, m_RoomNameBackground.gameObject, m_NumberBackground.gameObject, m_ModeBackground.gameObject);
                    ShowSprites(false, m_TxtBackground.gameObject);
                    Debug.LogError("Load lobby room item atlas failed." +
                    "Background atlas is null." +
                    "RoomBadgeInfoID=" + roomBadgeInfoID);
                }
            }
            else
            {
                ShowSprites(true, m_RoomNameBackground.gameObject, m_NumberBackground.gameObject, m_ModeBackground.gameObject);
                ShowSprites(false, m_TxtBackground.gameObject);
            }
        }
        else
        {
            SetAtals(m_ForeGround, m_OriFGAtlas, m_OriFGSpriteName);
            SetRoomItemBackground(m_OriBGAtlas, m_OriBGSpriteName, m_OriBGScale);
            ShowSprites(true, m_RoomNameBackground.gameObject, m_NumberBackground.gameObject, m_ModeBackground.gameObject);
            ShowSprites(false, m_TxtBackground.gameObject);
        }

        yield return null;
    }

    /// <summary>
    /// Fallback form: after the shared path sets the scale from the new sprite, the cached original
    /// scale overrides it.
    /// </summary>
    void SetRoomItemBackground(UIAtlas atlas, string spritename, Vector3 scale)
    {
        SetRoomItemBackground(atlas, spritename);
        m_RoomBG.target.cachedTransform.localScale = scale;
    }

    /// <summary>
    /// The same sprite is set for normal, hover and pressed states, so the button keeps the badge
    /// look instead of switching sprites on hover or press.
    /// </summary>
    void SetRoomItemBackground(UIAtlas atlas, string spritename)
    {
        SetAtals(m_RoomBG.target, atlas, spritename);
        m_RoomBG.normalSprite = spritename;
        m_RoomBG.hoverSprite = spritename;
        m_RoomBG.pressedSprite = spritename;
    }

    /// <summary>
    /// Sets atlas and sprite, then sets the transform's scale from GlobalFunc.SpriteScale for the
    /// new atlas and sprite.
    /// </summary>
    void SetAtals(UISprite sprite, UIAtlas atl, string spriteName)
    {
        sprite.atlas = atl;
        sprite.spriteName = spriteName;
        Vector3 newScale = GlobalFunc.SpriteScale(sprite.atlas, sprite.spriteName);
        sprite.cachedTransform.localScale = newScale;
    }

    /// <summary>
    /// Null entries are logged and skipped, so the remaining objects are still switched.
    /// </summary>
    void ShowSprites(bool display, params GameObject[] sprites)
    {
        int sprite_count = sprites.Length;
        for (int i = 0; i < sprite_count; i++)
        {
            GameObject tmpSpr = sprites[i];
            if (tmpSpr != null)
            {
                tmpSpr.SetActive(display);
            }
            else
            {
                Debug.LogError("LobbyUI_DRoomItem ShowSprites failed." +
                    "GameObject can not be null.");
            }
        }
    }

	/// <summary>
	/// Must be stepped to completion by the caller: the labels up to the badge step are set on the
	/// first step, while the mode text and player icons are only set after the badge coroutine
	/// finishes. A null room leaves the cell unchanged.
	/// </summary>
	public IEnumerator UpdateRoom(RoomBriefInfo roomInfo)
	{
		if(roomInfo != null)
		{
			m_bValid = true;
			m_bHasLock = roomInfo.m_bHasPwd;
			m_RoomLock.gameObject.SetActive(m_bHasLock);
			m_nRoomID = roomInfo.m_nRoomID;
			m_RoomID.text = roomInfo.m_nRoomID.ToString("D3");
			m_RoomName.text = roomInfo.m_strRoomName;
			m_bShowStatus = roomInfo.m_bHasStart;
			m_RoomStatus.gameObject.SetActive(roomInfo.m_bHasStart);
			m_TopSprite.gameObject.SetActive(roomInfo.m_bTop);
			// Only UpdateLanternRoom shows the ten-times marker; normal rooms hide it.
			m_SpriteTenTimes.gameObject.SetActive(false);
            // Badge work runs only when the colour id differs from the last one, so repeated
            // updates with the same colour skip the atlas loading.
            if (m_RoomColor != roomInfo.m_nRoomColor)
            {
                m_RoomColor = roomInfo.m_nRoomColor;
                IEnumerator itor = ChangeRoomItemFromRoomBadgeInfo(roomInfo.m_nRoomColor);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }

            // RandomMode shows the random text; the playable modes Taiko to SuperOsu follow the mode
            // order used for invitations; other ids leave the previous text.
            if (roomInfo.m_nModeID == (byte)SongMode.RandomMode)
			{
				m_RoomMode.text = SystemTips.GetTipsContent("Room_ModeRandom");
			}
			else if (roomInfo.m_nModeID == (byte)SongMode.Taiko)
			{
				m_RoomMode.text = SystemTips.GetTipsContent("All_TaikoMode");
			}
			else if (roomInfo.m_nModeID == (byte)SongMode.Tradition)
			{
				m_RoomMode.text = SystemTips.GetTipsContent("All_TraditionMode");
			}
			else if (roomInfo.m_nModeID == (byte)SongMode.Osu)
			{
				m_RoomMode.text = SystemTips.GetTipsContent("All_OsuMode");
			}
			else if (roomInfo.m_nModeID == (byte)SongMode.Rhythm)
			{
				m_RoomMode.text = SystemTips.GetTipsContent("All_RhythmMode");
			}
			else if (roomInfo.m_nModeID == (byte)SongMode.HeartBeat)
			{
				m_RoomMode.text = SystemTips.GetTipsContent("All_HeartBeatMode");
			}
			else if (roomInfo.m_nModeID == (byte)SongMode.Audition)
			{
				m_RoomMode.text = SystemTips.GetTipsContent("All_AuditionMode");
			}
			else if (roomInfo.m_nModeID == (byte)SongMode.Rainbow)
			{
				m_RoomMode.text = SystemTips.GetTipsContent("All_RainbowMode");
			}	
			else if (roomInfo.m_nModeID == (byte)SongMode.SuperOsu)
			{
				m_RoomMode.text = SystemTips.GetTipsContent("All_SuperOsuMode");
			}	
			
			SetRoomPlayerSex(roomInfo.m_szPlayerSex, roomInfo.m_nRoomCapacity);
		}
	}

	/// <summary>
	/// Runs in a single frame with no badge handling, so the cell keeps whatever badge look an
	/// earlier UpdateRoom left.
	/// </summary>
	public void UpdateLanternRoom(LanternRoomBriefInfo roomInfo)
	{
		if(roomInfo != null)
		{
			m_bValid = true;
			m_bHasLock = roomInfo.m_bHasPwd;
			m_RoomLock.gameObject.SetActive(m_bHasLock);
			m_nRoomID = roomInfo.m_nRoomID;
			m_RoomID.text = roomInfo.m_nRoomID.ToString("D3");
			m_RoomName.text = roomInfo.m_strRoomName;
            // The status icon is shown for rooms flagged as started or as m_bSingle, with no
            // visual difference between the two.
            if (roomInfo.m_bHasStart || roomInfo.m_bSingle)
            {
                m_RoomStatus.gameObject.SetActive(true);
            }
            else
            {
                m_RoomStatus.gameObject.SetActive(false);
            }
			m_bShowStatus = roomInfo.m_bHasStart || roomInfo.m_bSingle;
			m_TopSprite.gameObject.SetActive(roomInfo.m_bTop);
			m_SpriteTenTimes.gameObject.SetActive(roomInfo.m_bTenTimes);
			// Stage ids wrap every 18, with 0 mapped to 18, giving 1 to 18: stage 20 in zone 2
			// shows 2-2, and stage 36 shows 18.
			byte zoomid = (byte)(roomInfo.m_nStageID % 18);
			if (zoomid == 0)
			{
				zoomid = 18;
			}			
			m_RoomMode.text = roomInfo.m_nZoneID.ToString() + "-" + zoomid.ToString();
			SetRoomPlayerSex(roomInfo.m_szPlayerSex, roomInfo.m_nRoomCapacity);
		}
	}

	/// <summary>
	/// Occupied seats are packed to the front regardless of their position in the array: values 1
	/// and 2 get the two player icons and any other value is skipped. The remaining slots show the
	/// empty-seat icon up to the capacity and are hidden beyond it. With six slots, sexes {1,0,2,0}
	/// and capacity 4, slots 0 and 1 show players, 2 and 3 show empty seats, 4 and 5 are hidden,
	/// and m_nShownPlayerSlots ends at 4.
	/// </summary>
	void SetRoomPlayerSex(byte[] playerSexArray, byte capacity)
	{
		int nCurrentPlayerCount = 0;
		for (int i = 0; i < playerSexArray.Length; i++)
		{
			if (playerSexArray[i] == 1) // male
			{
				m_RoomPlayer[nCurrentPlayerCount].gameObject.SetActive(true);
				m_RoomPlayer[nCurrentPlayerCount].spriteName = "dating_nan";
				Vector3 pos = m_RoomPlayer[nCurrentPlayerCount].transform.localPosition;
				m_RoomPlayer[nCurrentPlayerCount].transform.localPosition = new Vector3(pos.x, -8.0f, pos.z);
				// The scale comes from the sprite's inner rectangle in the atlas, so the icon
				// matches the size of the sprite just assigned.
				UIAtlas.Sprite sprite = m_RoomPlayer[nCurrentPlayerCount].GetComponent<UISprite>().GetAtlasSprite();
				m_RoomPlayer[nCurrentPlayerCount].transform.localScale = new Vector3(sprite.inner.width, sprite.inner.height, 1);
				nCurrentPlayerCount++;
			}
			else if (playerSexArray[i] == 2) // female
			{
				m_RoomPlayer[nCurrentPlayerCount].gameObject.SetActive(true);
				m_RoomPlayer[nCurrentPlayerCount].spriteName = "dating_nv";
				Vector3 pos = m_RoomPlayer[nCurrentPlayerCount].transform.localPosition;
				m_RoomPlayer[nCurrentPlayerCount].transform.localPosition = new Vector3(pos.x, -8.0f, pos.z);
				UIAtlas.Sprite sprite = m_RoomPlayer[nCurrentPlayerCount].GetComponent<UISprite>().GetAtlasSprite();
				m_RoomPlayer[nCurrentPlayerCount].transform.localScale = new Vector3(sprite.inner.width, sprite.inner.height, 1);
				nCurrentPlayerCount++;
			}
		}
		// If the capacity is not above the number of occupied seats, no empty icons are added and
		// this count stays at the occupied number.
		m_nShownPlayerSlots = nCurrentPlayerCount;
		for (; nCurrentPlayerCount < m_RoomPlayer.Length; nCurrentPlayerCount++)
		{
			if (nCurrentPlayerCount < capacity)
			{
				m_RoomPlayer[nCurrentPlayerCount].gameObject.SetActive(true);
				m_RoomPlayer[nCurrentPlayerCount].spriteName = "dating_huiren";
				m_nShownPlayerSlots = nCurrentPlayerCount + 1;
				Vector3 pos = m_RoomPlayer[nCurrentPlayerCount].transform.localPosition;
				// Empty-seat icons sit at y -9.3 rather than the -8 used for player icons.
				m_RoomPlayer[nCurrentPlayerCount].transform.localPosition = new Vector3(pos.x, -9.3f, pos.z);
				UIAtlas.Sprite sprite = m_RoomPlayer[nCurrentPlayerCount].GetComponent<UISprite>().GetAtlasSprite();
				m_RoomPlayer[nCurrentPlayerCount].transform.localScale = new Vector3(sprite.inner.width, sprite.inner.height, 1);
			}
			else
			{
				m_RoomPlayer[nCurrentPlayerCount].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Only the validity flag and the two labels are reset; other widgets keep their last state,
	/// but ShowRoom and OnRoomClick ignore the cell until the next update.
	/// </summary>
	public void ClearRoom()
	{
		m_bValid = false;
		m_RoomID.text = string.Empty;
		m_RoomName.text = string.Empty;
	}

	public void SetControl(LobbyUI_Ctrl control)
	{
		m_LobbyCtrl = control;
	}

	/// <summary>
	/// Sends the stored room id to the controller given through SetControl, which has to be set
	/// before a valid cell is clicked.
	/// </summary>
	void OnRoomClick()
	{
		if (m_bValid)
		{
            m_LobbyCtrl.RequestTryEnterRoom(m_nRoomID);
		}
	}

    public void SetBackgroundToRight()
    {
        // A 180-degree turn about the Y axis mirrors the background horizontally; nothing in this
        // class turns it back.
        m_RoomBG.target.cachedTransform.localRotation = Quaternion.Euler(Vector3.up * 180.0f);
    }

}
