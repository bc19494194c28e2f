/*
 * Renders one entry of the room list: ID, name, scene, lock icon, one icon per player slot and an
 * optional themed background. UpdateRoom fills the entry as a coroutine so that loading a
 * background atlas can span frames. Nested enumerators are stepped by hand, and each step yields
 * once to the caller. The atlas name in mStrBgTheme ties loading to release: ReleaseAtlas runs
 * before each refill and from ClearRoom, and it frees only an atlas this item loaded itself.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Loader;
using PrideLor.Client.Network;
using PrideLor.Client.Logic;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Amusement;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Transform;

public class AmusementHall_RoomItem : DragpanelItem 
{
    [SerializeField] UILabel m_RoomIDLabel;
    [SerializeField] UILabel m_RoomName;
    [SerializeField] UILabel m_SceneName;
    [SerializeField] UISprite m_LockSprite;
    [SerializeField] UISprite[] m_GuestSprite;
    [SerializeField] UIButtonMessage m_Button;
    [SerializeField] GameObject m_BgNormal;
    [SerializeField] UISprite m_BgTheme;

    private bool m_bHasLock = false;
    /// <summary>
    /// Server ID of the room on show, or 0 once the item is cleared.
    /// </summary>
    public uint m_nRoomID = 0;

    /// <summary>
    /// Name of a background atlas this item loaded and must release, or null when it holds none.
    /// </summary>
    string mStrBgTheme;

    public override void OnHideItem()
    {
        ClearRoom();
    }

    //更新房间显示数据
    public IEnumerator UpdateRoom(AmusementRoomBrief roomInfo,int nRoomID)
    {
        if (roomInfo != null)
        {
            m_bHasLock = roomInfo.m_HasPwd;
            m_LockSprite.gameObject.SetActive(m_bHasLock);

            m_nRoomID = roomInfo.m_RoomID;
            // A value of -1 means the room's own ID is shown. Either way the ID is padded to three
            // digits, so 7 shows as "007".
            if (nRoomID == -1)
            {
                m_RoomIDLabel.text = roomInfo.m_RoomID.ToString("D3");
            }
            else
            {
                m_RoomIDLabel.text = nRoomID.ToString("D3");
            }
            m_RoomName.text = roomInfo.m_RoomName;
            string strScene = string.Empty;
            // Catwalk rooms are looked up among cross-line scenes and other rooms among
            // no-cross-line scenes. An unknown scene leaves the label empty.
            AmusementSceneData sceneInfo = null;
            if (roomInfo.m_isCatWalk)//猫步
            {
                sceneInfo = AmusementMgr.GetCrossLineAmusementSceneByID(roomInfo.m_Scene);
            }
            else
            {
                sceneInfo = AmusementMgr.GetNoCrossLineAmusementSceneByID(roomInfo.m_Scene);
            }
            if (sceneInfo != null)
            {
                strScene = sceneInfo.m_SceneName;
            }
            m_SceneName.text = strScene;

            //判断当前房间的人数
            int index = 0;
            // Slots are filled up to the shorter of the two arrays, and entries that are neither
            // boy nor girl are not counted in index. Example: sexes {Boy, Girl, 0} with four
            // sprites put the boy and girl icons in slots 0 and 1, index becomes 2, the third icon
            // goes into slot 2, and slot 3 is left as it was.
            for (int i = 0; i < roomInfo.m_PlayerSex.Length && i < m_GuestSprite.Length; ++i)
            {
                if (roomInfo.m_PlayerSex[i] == (int)GenderType.Boy)
                {
                    m_GuestSprite[i].gameObject.SetActive(true);
                    m_GuestSprite[i].spriteName = "dating_nan";
                    m_GuestSprite[i].transform.localScale = GlobalFunc.SpriteScale(m_GuestSprite[i].atlas, m_GuestSprite[i].spriteName);
                    ++index;
                }
                else if (roomInfo.m_PlayerSex[i] == (int)GenderType.Girl)
                {
                    m_GuestSprite[i].gameObject.SetActive(true);
                    m_GuestSprite[i].spriteName = "dating_nv";
                    m_GuestSprite[i].transform.localScale = GlobalFunc.SpriteScale(m_GuestSprite[i].atlas, m_GuestSprite[i].spriteName);
                    ++index;
                }
            }
            for (int i = index; i < roomInfo.m_PlayerSex.Length && i < m_GuestSprite.Length; ++i)
            {
                m_GuestSprite[i].gameObject.SetActive(true);
                m_GuestSprite[i].spriteName = "dating_huiren";
                m_GuestSprite[i].transform.localScale = GlobalFunc.SpriteScale(m_GuestSprite[i].atlas, m_GuestSprite[i].spriteName);
            }
            // Frees the previous theme atlas and restores the plain background before any new
            // theme is applied.
            ReleaseAtlas();
            m_BgNormal.SetActive(true);
            IEnumerator itor = RoomItemThemeInfo(roomInfo.m_Color);
            // Stepping the inner enumerator here makes the caller's coroutine wait frame by frame
            // until the theme is applied.
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Looks up the style for the room colour and, when it names a background atlas, swaps the
    /// plain background for the themed sprite. An atlas the loader already holds is used directly.
    /// Otherwise the atlas is loaded asynchronously and recorded in mStrBgTheme for a later
    /// release.
    /// </summary>
    IEnumerator RoomItemThemeInfo(byte color)
    {
        AmusementStyleInfo styleInfo = TransfomrInfoMgr.GetStyleInfo(color);
        // 背景替换
        if (styleInfo != null)
        {
            string strAtlasName = styleInfo.BackgroundAtlas;
            if (!string.IsNullOrEmpty(strAtlasName))
            {
                UIAtlas atlas = UIAtlasLoader.GetUIAtlas(strAtlasName);
                if (atlas == null)
                {
                    mStrBgTheme = strAtlasName;
                    IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(strAtlasName);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    atlas = UIAtlasLoader.GetUIAtlas(strAtlasName);
                }
                // If the atlas is still null after loading, the plain background set by UpdateRoom
                // remains.
                if (atlas != null)
                {
                    m_BgTheme.atlas = atlas;
                    m_BgTheme.spriteName = styleInfo.BackgroundSprite;
                    Vector3 spriteScale = GlobalFunc.SpriteScale(m_BgTheme.atlas, m_BgTheme.spriteName);
                    m_BgTheme.cachedTransform.localScale = spriteScale;
                    m_BgNormal.SetActive(false);
                    m_BgTheme.gameObject.SetActive(true);
                }
            }
        }
    }
    
    /// <summary>
    /// When no atlas is held the sprite is left alone, and mStrBgTheme ends up null in every case.
    /// </summary>
    void ReleaseAtlas()
    {
        if (mStrBgTheme != null)
        {
            m_BgTheme.atlas = null;
            m_BgTheme.gameObject.SetActive(false);
            UIAtlasLoader.ReleaseUIAtlas(mStrBgTheme);
        }
        mStrBgTheme = null;
    }

    //清空房间显示数据
    public void ClearRoom()
    {
        m_bHasLock = false;
        m_nRoomID = 0;
        m_RoomIDLabel.text = string.Empty;
        m_RoomName.text = string.Empty;
        m_LockSprite.gameObject.SetActive(false);
        for (int i = 0, count = m_GuestSprite.Length; i < count; ++i)
        {
            m_GuestSprite[i].gameObject.SetActive(false);
        }
        m_BgNormal.SetActive(true);
        m_BgTheme.gameObject.SetActive(false);
        ReleaseAtlas();
    }

    //初始化按钮回调目标
    public void SetButtonTarget(AmusementHall_Control control)
    {
        if (m_Button != null)
        {
            m_Button.target = control.gameObject;
        }
    }

    void Start()
    {
        GlobalFunc.SetFont(this.gameObject);
    }
}
