/*
 * Displays one recommended player in a scrollable list: the name coloured by VIP level, a level
 * label, a gender icon and a small photo that arrives asynchronously. InitFriendItem first clears
 * whatever the item showed before, then fills the labels and starts the SetPhoto coroutine.
 * ClearFriendItem, which also runs when the list hides the item, stops that coroutine and releases
 * the cached texture for the role ID it holds. m_nRoleID and m_PlayerInfo record which player is
 * shown, so clearing releases the right texture and a click opens the right info card.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic.Third;
using PrideLor.Client.Loader;
using PrideLor.Client.Data.Setting;

public class FriendRecommendItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_LabelRoleName;
    [SerializeField]
    private UILabel m_LabelRoleLevel;
    [SerializeField]
    private UISprite m_SpriteBoy;
    [SerializeField]
    private UISprite m_SpriteGirl;
    [SerializeField]
    private UISprite m_SpritePhotoLoading;
    [SerializeField]
    private UISprite m_SpritePhotoDefaultBoy;
    [SerializeField]
    private UISprite m_SpritePhotoDefaultGirl;
    [SerializeField]
    private UITexture m_TexturePhoto;

    /// <summary>
    /// Fallback colour passed to GetVIPNameColor; Awake replaces it with the name label's own
    /// colour as set up in the scene.
    /// </summary>
    private Color m_OrgLabelColor = Color.black;
    private PlayerInfo m_PlayerInfo;
    /// <summary>
    /// Zero means no photo is held; ClearFriendItem releases a texture only when this is non-zero.
    /// </summary>
    private uint m_nRoleID;

    public override void OnHideItem()
    {
        ClearFriendItem();
    }

    public void InitFriendItem(PlayerInfo playerInfo)
    {
        if(playerInfo == null)
        {
            Debug.Log("Init Friend Item Error: playerInfo is null");
            return;
        }

        // Items are reused, so a photo coroutine for the previous player may still be running;
        // clearing stops it and releases that player's texture before the new data goes in.
        ClearFriendItem();

        m_LabelRoleName.text = playerInfo.m_strName;
        m_LabelRoleName.color = VIPData.GetVIPNameColor(playerInfo.m_nVIPLevel, m_OrgLabelColor);
        m_LabelRoleLevel.text = "Lv" + playerInfo.m_nLevel.ToString();

        // Any sex value other than Male shows the girl icon and, in SetPhoto, the girl default
        // photo.
        bool tempShowRecommender = playerInfo.m_nSex == (byte)Sex_Type.Male ? true : false;
        m_SpriteBoy.gameObject.SetActive(tempShowRecommender);
        m_SpriteGirl.gameObject.SetActive(!tempShowRecommender);

        // Stored before the coroutine starts so that a clear during loading releases this role's
        // texture.
        m_nRoleID = playerInfo.m_nRoleID;
        StartCoroutine(SetPhoto(playerInfo.m_nRoleID, tempShowRecommender));

        m_PlayerInfo = playerInfo;
    }

    public void ClearFriendItem()
    {
        // Stops a pending SetPhoto so a late download cannot put the old player's photo on this
        // reused item.
        StopAllCoroutines();

        if(m_nRoleID != 0)
        {
            m_TexturePhoto.mainTexture = null;
            PhotoLoader.ReleaseLocalTexture(m_nRoleID, PhotoType.Small);
        }

        m_PlayerInfo = null;
        m_nRoleID = 0;

        m_LabelRoleName.text = string.Empty;
        m_LabelRoleLevel.text = string.Empty;

        m_SpriteBoy.gameObject.SetActive(false);
        m_SpriteGirl.gameObject.SetActive(false);

        m_SpritePhotoLoading.gameObject.SetActive(false);
        m_SpritePhotoDefaultBoy.gameObject.SetActive(false);
        m_SpritePhotoDefaultGirl.gameObject.SetActive(false);
        m_TexturePhoto.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the loading sprite and the gender default photo, runs the download, then loads the
    /// local file if one now exists. The real texture replaces the default photo only when
    /// GetLocalTexture returns info; otherwise the default stays and only the loading sprite is
    /// hidden.
    /// </summary>
    IEnumerator SetPhoto(uint roleID, bool isBoy)
    {
        // Show loading photo
        m_SpritePhotoLoading.gameObject.SetActive(true);
        m_SpritePhotoDefaultBoy.gameObject.SetActive(isBoy);
        m_SpritePhotoDefaultGirl.gameObject.SetActive(!isBoy);
        m_TexturePhoto.gameObject.SetActive(false);

        IEnumerator itor = null;

        // Try download photo
        PhotoLoader tempPhotoLoader = new PhotoLoader();
        string tempPhotoName = roleID + "_" + (byte)PhotoType.Small;
        // The MD5 of any local copy, stored at ImageDir + "<roleID>_<photo type byte>.lwp", is
        // sent along with the download request.
        string tempMd5 = XQMD5.GetFileMd5String(CommonValue.ImageDir + tempPhotoName + ".lwp");
        itor = tempPhotoLoader.DownloadPhoto(roleID, PhotoType.Small, tempMd5, ServerSetting.DownloadIP, ServerSetting.DownloadPort, ThirdData.m_ServerId);
        // The loader's enumerator is advanced here, one step per frame, so StopAllCoroutines on
        // this item halts the download as well.
        while (itor.MoveNext())
        {
            yield return null;
        }

        // Load photo
        if (PhotoLoader.JudgeHasTextureLocal(roleID, PhotoType.Small))
        {
            itor = PhotoLoader.LoadTextureLocal(roleID, PhotoType.Small);
            while (itor.MoveNext())
            {
                yield return null;
            }

            PhotoInfo tempInfo = PhotoLoader.GetLocalTexture(roleID, PhotoType.Small);
            if (tempInfo != null)
            {
                m_SpritePhotoLoading.gameObject.SetActive(false);
                m_SpritePhotoDefaultBoy.gameObject.SetActive(false);
                m_SpritePhotoDefaultGirl.gameObject.SetActive(false);
                m_TexturePhoto.gameObject.SetActive(true);

                m_TexturePhoto.mainTexture = tempInfo.m_Texture;
            }
        }

        m_SpritePhotoLoading.gameObject.SetActive(false);
    }

    /// <summary>
    /// Does nothing after the item has been cleared, because m_PlayerInfo is then null.
    /// </summary>
    void OnClickPlayerBtn()
    {
        if(m_PlayerInfo != null)
        {
            MainLogic.RequestViewInfocard(m_PlayerInfo.m_nRoleID);
        }
    }

    // Unity
    void Awake()
    {
        m_OrgLabelColor = m_LabelRoleName.color;
    }
}
