/*
 * Fills the profile section of a player info card from a PlayerCardInfo and loads the player's
 * small photo. InitInfo writes the labels for score, constellation, level, collection values,
 * experience bar, location, signature, dance group and couple. It uses the main player's role
 * attributes for constellation names and level totals. SetImage is a coroutine that downloads the
 * photo, loads it locally and swaps the placeholder sprite for the texture; ReleaseImage frees
 * that texture. Click handlers pass the stored player and dance group IDs to m_Control, and
 * enabling or disabling the object shows or hides a guide arrow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Loader;

public class InfocardUI_Infomation : MonoBehaviour
{
    [SerializeField]
    private InfocardUI_Control m_Control = null;
    //----------init data---------------
    [SerializeField]
    private UILabel m_PlayerConstellation = null;
    [SerializeField]
    private UILabel m_PlayerLev = null;
    [SerializeField]
    private UILabel m_PlayerLoc = null;
    [SerializeField]
    private UILabel m_PlayerSign = null;
    [SerializeField]
    private UILabel m_DanceGroup = null;
    [SerializeField]
    private UILabel m_CoupleName = null;
    [SerializeField]
    private UILabel m_CoupleDate = null;
    [SerializeField]
    private UILabel m_CoupleWord = null;
    [SerializeField]
    private UILabel m_CoupleDateWord = null;
    [SerializeField]
    private UILabel m_LblScore = null;
    [SerializeField]
    private UILabel m_PlayerCollect = null; // 收藏度
    [SerializeField]
    private UILabel m_PlayerBrilliant = null; // 点亮度

    // 时尚度
    [SerializeField]
    private UILabel m_PlayerFashion = null;

    [SerializeField]
    private UISprite m_ConsIcon = null;
    [SerializeField]
    private UISprite m_ExpBar = null;
    //-----------------------------------

    [SerializeField]
    private UISprite m_PhotoSprite = null;
    [SerializeField]
    private UITexture m_PhotoTexture = null;
    [SerializeField]
    private GameObject m_PhotoLoading = null;

    /// <summary>
    /// IDs kept from the last InitInfo for the click handlers; 0 means none.
    /// </summary>
    private uint m_PlayerID = 0;
    private uint m_DanceGroupID = 0;
    private uint m_CoupleID = 0;

    public void InitInfo(PlayerCardInfo info)
    {
        if (info == null)
        {
            Debug.Log("Init Infomation Error: info is null");
            return;
        }

        m_PlayerID = info.m_nRoleID;

		//改成勋章值
        m_LblScore.text = info.m_nMedalScore.ToString();
		
		PlayerBase playerBase = CommonLogicData.MainPlayer;		
		// Without a main player the error is logged but filling continues. Only the constellation
		// text and the experience bar are skipped.
		if(playerBase == null)
		{
			Debug.LogError("InfocardUI_Infomation InitInfo, PlayerBase is null.Please check it.");
		}
        if (playerBase != null)
        {
            m_PlayerConstellation.text = SystemTips.GetTipsContent(playerBase.RoleAttr.GetConstellationByID(info.m_nConstellation));
        }
        // The sprite name is built from the constellation value plus 2, e.g. constellation 3 gives
        // the sprite xingzuo_5.
        m_ConsIcon.spriteName = ("xingzuo_" + (info.m_nConstellation + 2).ToString());
        m_PlayerLev.text = "Lv " + info.m_nLev.ToString();
		//---------------收藏、点亮、时尚----------------

		m_PlayerCollect.text = info.m_nCollect.ToString();
		m_PlayerBrilliant.text = info.m_nBrilliant.ToString();
		m_PlayerFashion.text = info.m_FashionValue.ToString();

        if (playerBase != null && m_ExpBar != null)
        {
            SetExpBarLength(info.m_nExp, playerBase.RoleAttr.GetTotalExpByLev(info.m_nLev));
        }

        SetLocation(info.m_strLineName, info.m_nRoomId, info.m_nState);
        m_PlayerSign.text = info.m_strSign;

        m_DanceGroupID = info.m_nDanceGroupId;
        // A group ID of 0 means no dance group. The label is cleared, and OnClickDanceGroup then
        // does nothing.
        if (m_DanceGroupID != 0)
        {
            m_DanceGroup.text = info.m_strDanceGroup;
        }
        else
        {
            m_DanceGroup.text = string.Empty;
        }

        m_CoupleID = info.m_nCoupleRoleId;
        if (m_CoupleID != 0)
        {
            m_CoupleName.text = info.m_strCoupleRoleName;

            // A positive wedding date selects the married wording and shows that date. Otherwise
            // the couple date is shown with the unmarried wording. Both dates are printed as
            // yyyy-MM-dd.
            if (info.m_nWeddingDate > 0)
            {
                m_CoupleWord.text = SystemTips.GetTipsContent("Couple_WordHasMarried");
                m_CoupleDateWord.text = SystemTips.GetTipsContent("Couple_DateHasMarried");
                m_CoupleDate.text = CommonFunc.GetDateTimeByInt32From1970((int)info.m_nWeddingDate).ToString("yyyy-MM-dd");
            }
            else
            {
                m_CoupleWord.text = SystemTips.GetTipsContent("Couple_WordNotMarry");
                m_CoupleDateWord.text = SystemTips.GetTipsContent("Couple_DateNotMarry");
                m_CoupleDate.text = CommonFunc.GetDateTimeByInt32From1970((int)info.m_nCoupleDate).ToString("yyyy-MM-dd");
            }
        }
        else
        {
            // Without a couple, the name and date are blank but the unmarried wording still shows.
            m_CoupleName.text = string.Empty;
            m_CoupleDate.text = string.Empty;
            m_CoupleWord.text = SystemTips.GetTipsContent("Couple_WordNotMarry");
            m_CoupleDateWord.text = SystemTips.GetTipsContent("Couple_DateNotMarry");
        }
    }


    /// <summary>
    /// Sets the bar width as a share of 90 units, with a fixed height of 5. Example: exp 50 of 200
    /// gives 50 / 200 * 90 = 22.5. Exp above the total is clamped, so the width never exceeds 90.
    /// </summary>
    private void SetExpBarLength(float exp, float totalExp)
    {
        float len = 0;
        m_ExpBar.gameObject.SetActive(true);
        // Zero exp hides the bar altogether. It is shown again for the next player with nonzero
        // exp.
        if (exp == 0)
        {
            len = 0.01f;
            m_ExpBar.gameObject.SetActive(false);
        }
        else if (totalExp > 0)
        {
            if (exp > totalExp)
            {
                exp = totalExp;
            }
            len = exp / totalExp * 90;
        }
        else
        {
            // A total of zero or less with nonzero exp leaves a zero-width bar and logs the total.
            len = 0;

            Debug.LogError("InfcardUI_Infomation set expBarLength error, totalExp = " + totalExp);
        }

        m_ExpBar.cachedTransform.localScale = new Vector3(len, 5, 1);
    }

    /// <summary> 设置Location</summary>
    /// <param name="lineName">线路的名字</param>
    /// <param name="room">房间ID</param>
    /// <param name="state">房间状态</param>
    private void SetLocation(string lineName, int room, byte state)
    {
        string strRoom = string.Empty;
        string strState = string.Empty;

        // A room of 0 or below shows the line name alone. Otherwise the room is padded to three
        // digits and followed by the state text, e.g. room 7 gives 007 plus the waiting or gaming
        // tip.
        if (room > 0)
        {
            strRoom = room.ToString("D3");

            if (state == (byte)E_Room_State.gaming)
            {
                strState = SystemTips.GetTipsContent("All_Gaming");
            }
            else
            {
                strState = SystemTips.GetTipsContent("All_Waiting");
            }
        }

        m_PlayerLoc.text = lineName + strRoom + strState;
    }

    /// <summary>
    /// Runs as a coroutine. The placeholder sprite and the loading marker show first, and each
    /// nested step is driven by hand with MoveNext, yielding one frame per step. The download
    /// finishes before the local check, so any copy on disk is still used afterwards; if there is
    /// none, the sprite stays. The loading marker is hidden at the end in every branch.
    /// </summary>
    public IEnumerator SetImage(uint roleId)
    {
        m_PhotoSprite.gameObject.SetActive(true);
        m_PhotoTexture.gameObject.SetActive(false);
        m_PhotoLoading.SetActive(true);
        IEnumerator itor = null;

        string imageName = roleId + "_" + (byte)PhotoType.Small;

        PhotoLoader downloadBig = new PhotoLoader();
        // The MD5 of the locally cached file is passed to the download, together with the server
        // address, port and server ID.
        string strMd5 = XQMD5.GetFileMd5String(CommonValue.ImageDir + imageName + ".lwp");
        itor = downloadBig.DownloadPhoto(roleId, PhotoType.Small, strMd5, PrideLor.Client.Data.Setting.ServerSetting.DownloadIP, PrideLor.Client.Data.Setting.ServerSetting.DownloadPort, PrideLor.Client.Logic.Third.ThirdData.m_ServerId);
        while (itor.MoveNext())
        {
            yield return null;
        }

        if (PhotoLoader.JudgeHasTextureLocal(roleId, PhotoType.Small))
        {
            itor = PhotoLoader.LoadTextureLocal(roleId, PhotoType.Small);

            while (itor.MoveNext())
            {
                yield return null;
            }
            PhotoInfo smallInfo = PhotoLoader.GetLocalTexture(roleId, PhotoType.Small);
            if (smallInfo != null)
            {
                m_PhotoSprite.gameObject.SetActive(false);
                m_PhotoTexture.gameObject.SetActive(true);
                m_PhotoTexture.mainTexture = smallInfo.m_Texture;
            }
            else
            {
                m_PhotoSprite.gameObject.SetActive(true);
                m_PhotoTexture.gameObject.SetActive(false);
            }
        }
        else
        {
            m_PhotoSprite.gameObject.SetActive(true);
            m_PhotoTexture.gameObject.SetActive(false);
        }
        m_PhotoLoading.SetActive(false);
    }

    /// <summary>
    /// Frees the small photo that SetImage loaded for the same role.
    /// </summary>
    public void ReleaseImage(uint roleId)
    {
        PhotoLoader.ReleaseLocalTexture(roleId, PhotoType.Small);
    }


    #region ClickEvent
    private void OnClickFindBtn()
    {
        m_Control.RequestFindPlayer(m_PlayerID);
    }

    private void OnClickDanceGroup()
    {
        if (m_DanceGroupID != 0)
        {
            m_Control.RequestShowDanceGroup(m_DanceGroupID);
        }
    }

    void OnShowImageClickEvent()
    {
        UIMgr.ShowUISync(UIFlag.ui_photoscan, m_PlayerID);
    }
    #endregion

    #region NewGuide_PhotoControl
    /// <summary>
    /// The guide arrow follows this object's active state. Without m_Control, both handlers return
    /// early.
    /// </summary>
    void OnEnable()
    {
        if (m_Control == null)
        {
            return;
        }

        m_Control.ShowNewGuideArrow();
    }

    private void OnDisable()
    {
        if (m_Control == null)
        {
            return;
        }

        m_Control.HideNewGuideArrow();
    }
    #endregion
}
