/*
 * Shows the room title bar: room number, name, lock icon, the reset button for the host and a
 * background taken from a room badge. A badge background is loaded from its atlas in a coroutine,
 * loading the atlas asynchronously if it is not yet available, and the bar falls back to the
 * background it had at Awake when there is no badge or the badge names no atlas. ReleaseBackground
 * restores that default and then releases the badge atlas.
 */
using UnityEngine;
using System.Collections;

using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.GeneEffect;
using PrideLor.Client.Loader;

public class RoomUI_RoomInfomation : MonoBehaviour
{
    [SerializeField]
    private RoomUI_RoomInfomationSet m_RoomInfoSet;
    [SerializeField]
    private UISprite m_LockIcon;
    [SerializeField]
    private UILabel m_RoomId;
    [SerializeField]
    private UILabel m_RoomName;
    [SerializeField]
    private UISprite m_RoomBackground;
    [SerializeField]
    private UIImageButton m_ResetBtn;

    /// <summary>
    /// Background set in the scene, captured in Awake so SetBackgroudDefaultAltas can restore it.
    /// </summary>
    private UIAtlas mOriBGAtlas = null;
    private string mOriBGSpriteName = string.Empty;

    void Awake()
    {
        mOriBGAtlas = m_RoomBackground.atlas;
        mOriBGSpriteName = m_RoomBackground.spriteName;
    }

    public void UpdateRoomInfo(uint id, string name)
    {
        m_RoomName.text = name;
        // Padded to at least three digits: 7 shows as "007", 1234 stays "1234".
        m_RoomId.text = id.ToString("D3");
    }

    /// <summary>
    /// The byte is a room badge info ID; the background is swapped in a coroutine because its atlas
    /// may need loading.
    /// </summary>
    public void ChangeRoomColor(byte color)
    {
        StartCoroutine(GetSpriteFromRoomColor(color));
    }

    public void UpdateRoomLock(bool tolock)
    {
        m_LockIcon.gameObject.SetActive(tolock);
    }

    /// <summary>
    /// Only the host sees the button that opens the room settings panel.
    /// </summary>
    public void SetAuthority(bool ishost)
    {
        m_ResetBtn.gameObject.SetActive(ishost);
    }

    void OnClickResetBtn()
    {
        m_RoomInfoSet.gameObject.SetActive(true);
        // Fills the settings fields with the current room name and password.
        m_RoomInfoSet.PrepareReset();
    }

    public void ReleaseBackground(byte roomBadgeInfoID)
    {
        CRoomBadgeInfo pRoomBadgeInfo = PrideLor.Client.Data.StaticData.EffectInfoMgr.GetRoomBadgeInfoByID(roomBadgeInfoID);
        if (null != pRoomBadgeInfo)
        {
            // The default background is set back before the badge atlas is released, so the widget
            // no longer draws from that atlas.
            this.SetBackgroudDefaultAltas();

            string strAtlasName = pRoomBadgeInfo.m_RoomBackground.m_AtalasName;
            if (!string.IsNullOrEmpty(strAtlasName))
            {
                UIAtlasLoader.ReleaseUIAtlas(strAtlasName);
            }
        }
    }

    private IEnumerator GetSpriteFromRoomColor(byte roomBadgeInfoID)
    {
        CRoomBadgeInfo pRoomBadgeInfo = PrideLor.Client.Data.StaticData.EffectInfoMgr.GetRoomBadgeInfoByID(roomBadgeInfoID);
        if (null != pRoomBadgeInfo)
        {
            string strAtlasName = pRoomBadgeInfo.m_RoomBackground.m_AtalasName;
            if (!string.IsNullOrEmpty(strAtlasName))
            {
                UIAtlas backgroundAtlas = (UIAtlas)UIAtlasLoader.GetUIAtlas(strAtlasName);
                if (backgroundAtlas == null)
                {
                    // The loader's enumerator is stepped here, yielding one frame per step, and
                    // the atlas is queried again once it has finished.
                    IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(strAtlasName);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }

                    backgroundAtlas = (UIAtlas)UIAtlasLoader.GetUIAtlas(strAtlasName);
                }

                if (backgroundAtlas != null)
                {
                    m_RoomBackground.atlas = backgroundAtlas;
                    m_RoomBackground.spriteName = pRoomBadgeInfo.m_RoomBackground.m_SpriteName;
                    // Badge backgrounds are drawn taller (376 by 61) than the default one (376 by
                    // 28).
                    m_RoomBackground.cachedTransform.localScale = new Vector3(376f, 61f, 1f);
                }
                else
                {
                    // On a failed load the current background is left as it was.
                    Debug.LogError("Load room title background atlas failed.RoomBadgeInfoID=" + roomBadgeInfoID);
                }
            }
            else
            {
                this.SetBackgroudDefaultAltas();
            }
        }
        else
        {
            this.SetBackgroudDefaultAltas();
        }
    }

    private void SetBackgroudDefaultAltas()
    {
        m_RoomBackground.atlas = mOriBGAtlas;
        m_RoomBackground.spriteName = mOriBGSpriteName;
        m_RoomBackground.cachedTransform.localScale = new Vector3(376f, 28f, 1f);
    }
}
