/*
 * Displays one wedding room's summary in a list slot: a three-digit room number, the room name,
 * the groom and bride names, a lock icon when the room has a password, and one icon per seat
 * chosen from that seat's sex value. UpdateRoom fills the slot from a WeddingRoomBriefInfo, and
 * ClearRoom empties it so a pooled slot can be reused. The room unit calls both while it lays out
 * a page. Clicks go through the attached UIButtonMessage, whose target SetButtonTarget sets to the
 * wedding control.
 */
using UnityEngine;

public class WeddingHallUI_WeddingRoomItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_RoomId = null;
    [SerializeField]
    private UILabel m_RoomName = null;
    [SerializeField]
    private UILabel m_GroomName = null;
    [SerializeField]
    private UILabel m_BrideName = null;
    [SerializeField]
    private UISprite m_LockSprite = null;
    [SerializeField]
    private UISprite[] m_GuestSprite = null;
    [SerializeField]
    private UISprite m_BackGround = null;
    [SerializeField]
    private UIButtonMessage m_Button = null;

    private bool m_bHasLock = false;

    /// <summary>
    /// Public copy of the shown room's ID; UpdateRoom sets it and ClearRoom resets it to 0.
    /// </summary>
    public uint m_nRoomID = 0;

	/// <summary>
	/// A null roomInfo changes nothing, so the slot keeps whatever it showed before; only ClearRoom
	/// empties it.
	/// </summary>
	public void UpdateRoom(PrideLor.Client.Network.Wedding.WeddingRoomBriefInfo roomInfo) 
    {
		if (roomInfo != null) 
        {
			m_bHasLock = roomInfo.m_bHasPwd;
			m_LockSprite.gameObject.SetActive(m_bHasLock);

            m_nRoomID = roomInfo.m_nRoomID;
            // D3 pads the number to at least three digits, so room 7 shows as 007 and room 1234 as
            // 1234.
            m_RoomId.text = roomInfo.m_nRoomID.ToString("D3");
            m_RoomName.text = roomInfo.m_strRoomName;
			m_GroomName.text = roomInfo.m_strGroomName;
			m_BrideName.text = roomInfo.m_strBrideName;

            int nGuestIndex = 0;
            // Seat icons share the index n with m_szPlayerSex, so m_GuestSprite needs at least as
            // many entries as there are seats. Values 1 and 2 each get their own icon. The local
            // scale is recomputed from the atlas after each sprite change, so the icon takes that
            // sprite's size.
            for (int n = 0; n < roomInfo.m_szPlayerSex.Length; ++n)
            {
                if (roomInfo.m_szPlayerSex[n] == 1)
                {
                    m_GuestSprite[n].gameObject.SetActive(true);
                    m_GuestSprite[n].spriteName = "dating_nan";
                    m_GuestSprite[n].transform.localScale = GlobalFunc.SpriteScale(m_GuestSprite[n].atlas, m_GuestSprite[n].spriteName);
                    nGuestIndex++;
                }
                else if (roomInfo.m_szPlayerSex[n] == 2)
                {
                    m_GuestSprite[n].gameObject.SetActive(true);
                    m_GuestSprite[n].spriteName = "dating_nv";
                    m_GuestSprite[n].transform.localScale = GlobalFunc.SpriteScale(m_GuestSprite[n].atlas, m_GuestSprite[n].spriteName);
                    nGuestIndex++;
                }
            }

            // This pass gives the grey icon to every seat whose sex is neither 1 nor 2.
            for (int n = 0; n < roomInfo.m_szPlayerSex.Length; ++n)
            {
                if (roomInfo.m_szPlayerSex[n] == 1 || roomInfo.m_szPlayerSex[n] == 2)
                {
                    continue;
                }
                m_GuestSprite[n].gameObject.SetActive(true);
                m_GuestSprite[n].spriteName = "dating_huiren";
                m_GuestSprite[n].transform.localScale = GlobalFunc.SpriteScale(m_GuestSprite[n].atlas, m_GuestSprite[n].spriteName);
            }
		}
	}

    /// <summary>
    /// Empties every label and hides every seat icon. A null entry in m_GuestSprite is logged, and
    /// the loop goes on with the remaining sprites.
    /// </summary>
    public void ClearRoom() 
    {
        m_bHasLock = false;
        m_nRoomID = 0;
        m_RoomId.text = string.Empty;
        m_RoomName.text = string.Empty;
        m_GroomName.text = string.Empty;
        m_BrideName.text = string.Empty;
        m_LockSprite.gameObject.SetActive(false);

        int sprNum = m_GuestSprite.Length;
        for (int n = 0; n < sprNum; ++n)
        {
            UISprite guessSpr = m_GuestSprite[n];
            if (guessSpr != null)
            {
                guessSpr.gameObject.SetActive(false);
            }
            else
            {
                Debug.LogError("WeddingHallUI_WeddingRoomItem ClearRoom failed.UISprite can not be null.");
            }
        }     
    }

	public void SetButtonTarget(WeddingHallUI_Wedding control)
    {
		m_Button.target = control.gameObject;
	}

    /// <summary>
    /// Turns the background 180 degrees about the Y axis, which mirrors it horizontally.
    /// </summary>
    public void SetBackgroundToRight()
    {
        m_BackGround.cachedTransform.localRotation = Quaternion.Euler(Vector3.up * 180f);
    }

    private void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }
}
