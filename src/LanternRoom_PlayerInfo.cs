/*
 * Fills one room-member slot of the lantern room with name, host mark, crystal count, ten-times
 * count, current stage and a portrait. SetPlayerInfo always clears the slot first through
 * ClearPlayerInfo, then fills the labels and starts the SetPhoto coroutine. SetPhoto shows a
 * gender placeholder and a loading sprite while it downloads and loads the small photo. m_nRoleID
 * records which role the slot shows, so ClearPlayerInfo can release that role's cached small
 * texture before the slot is reused.
 */
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Third;
using PrideLor.Client.Network.Lantern;
using UnityEngine;

public class LanternRoom_PlayerInfo : MonoBehaviour
{

    [SerializeField]
    private UILabel m_LabelName;

    [SerializeField]
    private UILabel m_LabelVit;
    [SerializeField]
    private UILabel m_LabelTenTime;
    [SerializeField]
    private UILabel m_LabelStage;

    [SerializeField]
    private UISprite m_SpriteHost;
    [SerializeField]
    private UISprite m_SpriteBoy;
    [SerializeField]
    private UISprite m_SpriteGirl;
    [SerializeField]
    private UISprite m_SpriteLoading;

    [SerializeField]
    private UITexture m_TexturePhoto;

    /// <summary>
    /// Holds 0 while the slot is empty; ClearPlayerInfo releases the photo texture only when this
    /// is non-zero.
    /// </summary>
    private uint m_nRoleID;

    public uint RoleID
    {
        get
        {
            return this.m_nRoleID;
        }
    }

    public void SetPlayerInfo(uint roleID, string roleName, bool isBoy, bool isHost, LanternRoomPlayerInfo info)
    {
        // Clearing first stops any photo coroutine still running for the previous occupant and
        // releases its texture, so a late download cannot overwrite the new player's picture.
        this.ClearPlayerInfo();
        if (roleID != 0)
        {
            this.m_nRoleID = roleID;
            this.m_LabelName.text = roleName;
            this.m_SpriteHost.gameObject.SetActive(isHost);

            // Without lantern info, the vit, ten-times and stage labels all show the same
            // random-mode text.
            if (info != null)
            {
                this.m_LabelVit.text = SystemTips.GetTipsContent("LanternVit"
                    , string.Empty, info.m_nCurCrystalCount.ToString(), info.m_nMaxCrystalCount.ToString());

                // Free ten-times uses take priority in the display: any free count above zero
                // shows the free text instead of the paid count.
                if (info.m_nFreeTenCount > 0)
                {
                    this.m_LabelTenTime.text = SystemTips.GetTipsContent("LanternTenTimeFree");
                }
                else
                {
                    this.m_LabelTenTime.text = info.m_nTenCount.ToString();
                }
            }
            else
            {
                string tempRandomStr = SystemTips.GetTipsContent("Room_ModeRandom");
                this.m_LabelVit.text = tempRandomStr;
                this.m_LabelTenTime.text = tempRandomStr;
                this.m_LabelStage.text = tempRandomStr;
            }

            // Stage text is written only when info exists; otherwise the random-mode text set
            // above stays.
            if (info != null)
            {
                LanternInstanceZoneBriefInfo tempZoneInfo = LanternData.GetZoneBriefInfoByIndex(info.m_nCurZoneID);
                if (tempZoneInfo != null)
                {
                    // Maps the stage ID into 1..18 with 0 folded up to 18, e.g. stage 37 gives 37
                    // % 18 = 1, stage 36 gives 0 and shows 18.
                    byte tempStageType = (byte)(info.m_nCurStageID % 18);
                    if (tempStageType == 0)
                    {
                        tempStageType = 18;
                    }
                    this.m_LabelStage.text = SystemTips.GetTipsContent("LanternRoomStage"
                        , string.Empty, tempZoneInfo.m_ZoneName, tempStageType.ToString());
                }
                else
                {
                    this.m_LabelStage.text = SystemTips.GetTipsContent("All_Unknow");
                    Debug.LogError("Can NOT get Lantern Stage Info !");
                }
            }

            // Started only after m_nRoleID is set, so a later ClearPlayerInfo can stop this
            // coroutine and release the matching texture.
            this.StartCoroutine(this.SetPhoto(roleID, isBoy));
        }
        else
        {
            Debug.LogError("Player ID can NOT be 0 !");
        }
    }

    public void ClearPlayerInfo()
    {
        this.StopAllCoroutines();
        if (this.m_nRoleID != 0)
        {
            this.m_TexturePhoto.mainTexture = null;
            PhotoLoader.ReleaseLocalTexture(this.m_nRoleID, PhotoType.Small);
        }
        this.m_nRoleID = 0;
        this.m_LabelName.text = string.Empty;
        this.m_LabelVit.text = string.Empty;
        this.m_LabelTenTime.text = string.Empty;
        this.m_LabelStage.text = string.Empty;

        this.m_SpriteHost.gameObject.SetActive(false);
        this.m_SpriteBoy.gameObject.SetActive(false);
        this.m_SpriteGirl.gameObject.SetActive(false);
        this.m_SpriteLoading.gameObject.SetActive(false);
        this.m_TexturePhoto.gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs as a coroutine and pumps each inner enumerator by hand, yielding one frame per step,
    /// first for the download and then for the local texture load.
    /// </summary>
    private IEnumerator SetPhoto(uint roleID, bool isBoy)
    {
        this.m_SpriteLoading.gameObject.SetActive(true);
        this.m_SpriteBoy.gameObject.SetActive(isBoy);
        this.m_SpriteGirl.gameObject.SetActive(!isBoy);
        this.m_TexturePhoto.gameObject.SetActive(false);

        IEnumerator itor = null;
        PhotoLoader tempPhotoLoader = new PhotoLoader();
        // The photo name is the role ID, an underscore and the numeric value of PhotoType.Small.
        string tempPhotoName = roleID.ToString() + "_" + ((byte)PhotoType.Small).ToString();
        // The MD5 of the locally cached .lwp file is passed to DownloadPhoto together with the
        // download server address, port and server ID.
        string tempMd5 = XQMD5.GetFileMd5String(CommonValue.ImageDir + tempPhotoName + ".lwp");
        itor = tempPhotoLoader.DownloadPhoto(roleID, PhotoType.Small, tempMd5
            , ServerSetting.DownloadIP, ServerSetting.DownloadPort, ThirdData.m_ServerId);
        while (itor.MoveNext())
            yield return null;

        // The texture is loaded only if the download step left a local copy; otherwise the gender
        // placeholder stays visible.
        if (PhotoLoader.JudgeHasTextureLocal(roleID, PhotoType.Small))
        {
            itor = PhotoLoader.LoadTextureLocal(roleID, PhotoType.Small);
            while (itor.MoveNext())
                yield return null;

            PhotoInfo tempInfo = PhotoLoader.GetLocalTexture(roleID, PhotoType.Small);
            if (tempInfo != null)
            {
                this.m_SpriteLoading.gameObject.SetActive(false);
                this.m_SpriteBoy.gameObject.SetActive(false);
                this.m_SpriteGirl.gameObject.SetActive(false);
                this.m_TexturePhoto.gameObject.SetActive(true);
                this.m_TexturePhoto.mainTexture = tempInfo.m_Texture;
            }
        }
        // Hides the loading sprite on every path, including when no local texture exists or
        // GetLocalTexture returns null.
        this.m_SpriteLoading.gameObject.SetActive(false);
    }
}
