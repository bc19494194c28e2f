/*
 * Builds and lays out the floating title over a player or NPC: the name label, VIP icon,
 * dance-group name with position sprite, badge and effect, a row of medal icons, a wedding-ring
 * effect, a transform title (atlas sprite or loaded effect), a seven-color effect and exp popups.
 * Layout is chained: changing the name text moves the VIP icon, then the ring, then the transform
 * title, and the ring refresh itself ends by re-placing the title, which sits to the ring's left.
 * RefreshPos_Area sets the name area's height from the dance-group label, and the ring and medal
 * grid follow that height. Effects and textures are loaded through EffectLoader, IconLoader and
 * PrefabLoader by name and released by the same name, and UnloadPlayerTitleEffect tears down the
 * ring, badge and effect, medals and transform title together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Title;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.GeneEffect;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Loader;
using System;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Network.Player;

/// <summary>
/// Unity component for one title; OwnPlayer should be assigned before use, because the dance-group
/// effect, the boy-specific title scaling and ShowSevenColor read it.
/// </summary>
public class PlayerTitle : MonoBehaviour,PlayerTitleBase
{
    // 团会
    [SerializeField]
    private GameObject m_goDanceGroupArea;

	[SerializeField]
	private UILabel m_DanceGroup;

    [SerializeField]
    private GameObject m_DanceGroupPosGo;

	[SerializeField]
	private UISprite m_DanceGroupPos;

    [SerializeField]
    private UITexture m_danceGroupTuanhuiBadgeSP;

	/// <summary>
	/// Its own activeSelf flag gates ChangeDanceGroupTuanhuiBadgeAndEffect: while it is inactive,
	/// badge and effect ids are ignored.
	/// </summary>
	[SerializeField]
	private GameObject m_danceGroupTuanhui;

    /// <summary>
    /// Parent of the dance-group effect instance; LoadIconFinish shifts its x left by half the
    /// badge width.
    /// </summary>
    [SerializeField]
    private Transform m_danceGroupTuanhuiEffectTF;

    /// <summary>
    /// Name colour applied by SetNpcName.
    /// </summary>
    [SerializeField]
    private Color32 m_NpcColor = Color.white;

    /// <summary>
    /// Template cloned by GetEmptyItemNode whenever the pool has no free node.
    /// </summary>
    [SerializeField]
    private MedalGlodIcon m_preMedalIcon = null;

    [SerializeField]
    private UISimpleGrid m_medalGrid = null;

    //名字
    [SerializeField]
    private GameObject m_goRoleNameArea;

	[SerializeField]
	private UILabel m_NameLabel;

    [SerializeField]
    private GameObject m_goVIPIcon;

	[SerializeField]
	private UISprite m_spriteVIP;

	[SerializeField]
	private HUDText m_HUDText;

	/// <summary>
	/// Captured once in Awake so RefreshPos_VIPIcon always offsets from the same base instead of
	/// adding to its own previous result.
	/// </summary>
	private Vector3 m_VIPIconInitPos = Vector3.zero;
    [SerializeField]
    private GameObject m_RingParent;
    [SerializeField]
    private Transform m_RingTransform;
    [SerializeField]
    private Transform m_SevenColorArea;//七彩
    [SerializeField]
    private Transform m_TransformContent;//变身
    [SerializeField]
    private UISprite m_SpriteTitle;//挂件

    /// <summary>
    /// Ring instance; while non-null it also pushes the transform title further left by the ring's
    /// mesh width.
    /// </summary>
    private GameObject m_ringObj = null;
    private PlayerBase m_OwnPlayer;
    /// <summary>
    /// Single reusable effect holder, created lazily in RepleaceEffect and passed to the load and
    /// unload coroutines.
    /// </summary>
    private EffectElemTuanhui m_effectBase;
    /// <summary>
    /// Non-empty means a ring load was started and its resource must be released by this name.
    /// </summary>
    private string m_ringEffectName = string.Empty;


    /// <summary>
    /// Kept so UnLoadTuanhui can release the same "t_tuan_" texture key that was loaded.
    /// </summary>
    private ushort m_nBadgeId;
    private ushort m_nEffect;
    private PlayerTitleSevenColor m_SevenColor;
    private string m_SevenColorPrefabRes = "pr_sevencolor";
    /// <summary>
    /// Set at the start of LoadSevenColor so repeated ShowSevenColor calls reuse the instance
    /// instead of loading again; cleared when the effect is hidden.
    /// </summary>
    private bool m_HasShowSevenColorEffect = false;
 

    /// <summary>
    /// Pool of medal icons; nodes are deactivated and reused rather than destroyed, except in
    /// UnloadMedal.
    /// </summary>
    private List<MedalGlodIcon> m_ListMedalItem = new List<MedalGlodIcon>();
    /// <summary>
    /// Number of pool nodes handed out since the last free, which is also the index of the next
    /// node GetEmptyItemNode reuses.
    /// </summary>
    private int m_nMedalUsePos;
    private GameObject m_TransformTitleGo;//变身称号
    /// <summary>
    /// Zero means no transform title; RefreshPos_TransformTitle does nothing while it is zero.
    /// </summary>
    private uint m_TitleID;
    /// <summary>
    /// Effect name loaded for the transform title, kept so ReleaseTransformTitle releases it
    /// together with the same callback.
    /// </summary>
    private string m_TitleRes;
    /// <summary>
    /// Factor currently applied to the title particles' start sizes relative to their size right
    /// after loading, so ResetTransformTitleScale can divide it back out.
    /// </summary>
    private float m_TransformScale = 1f;
    /// <summary>
    /// Width used to centre the title; read from title data for effects, or from the sprite's x
    /// scale for atlas titles.
    /// </summary>
    private float m_TitleWidth;

    public PlayerBase OwnPlayer
    {
        get { return m_OwnPlayer; }
        set { m_OwnPlayer = value; }
    }

    public GameObject GameObject
    {
        get { return gameObject; }
    }
    public GameObject RoleNameAreaObject
    {
        get { return m_goRoleNameArea; }
    }

    void Awake()
    {
		// Awake runs before any setter, so the stored base is the prefab's layout position.
		m_VIPIconInitPos = m_goVIPIcon.transform.localPosition;
    }

	// Use this for initialization
	void Start ()
	{
		// Start assigns the shared UI font; SetPlayerName and SetDanceGroup also assign it, since
		// they can run before Start.
		m_NameLabel.font = GlobalValue.s_UIFont;
		
		m_DanceGroup.font = GlobalValue.s_UIFont;
		
		m_HUDText.font = GlobalValue.s_UIFont;
	}

    public void EnableTitle(bool isEnable)
    {
        gameObject.SetActive(isEnable);
    }

	/// <summary>
	/// Main player names are yellow and others white; afterwards the VIP icon, ring and title are
	/// repositioned because each depends on the printed name width.
	/// </summary>
	public void SetPlayerName(string name, bool bMain)
    {

		m_NameLabel.font = GlobalValue.s_UIFont;
		m_NameLabel.text = name;
		if(bMain)
			m_NameLabel.color = Color.yellow;
		else
			m_NameLabel.color = Color.white;

		// RefreshPos_WeddingRing also ends by calling RefreshPos_TransformTitle, so the title is
		// placed twice here; the final placement sees the current ring.
		RefreshPos_VIPIcon();
        RefreshPos_WeddingRing();

        RefreshPos_TransformTitle();

    }

    /// <summary>
    /// Same id is a no-op; otherwise the old title is released first and the new id is stored
    /// before loading, because OnLoadTransformTitle reads m_TitleID to look up the width.
    /// </summary>
    public void SetClothEffectTransformTitle(uint titleID)
    {
        if (m_TitleID != titleID)
        {
            ReleaseTransformTitle();

            m_TitleID = titleID;
            if (titleID != 0 && m_SpriteTitle != null)//特效称号
            {
                CTitleInfo info = TitleDataMgr.GetTitleInfoByID(titleID);
                if (info != null)
                {
                    // Atlas titles show at once as a sprite enlarged to 1.5 times its atlas scale;
                    // other titles hide the sprite and load an effect, which is placed when the
                    // callback fires.
                    if (info.m_RoomIconName.GetFlagType == TitleResFrom.FromAtlas)
                    {
                        m_SpriteTitle.gameObject.SetActive(true);
                        m_SpriteTitle.spriteName = info.m_UIIconName.m_strName;
                        m_SpriteTitle.transform.localScale = GlobalFunc.SpriteScale(m_SpriteTitle.atlas, info.m_RoomIconName.m_strName) * 1.5f;
                        RefreshPos_TransformTitle();
                    }
                    else
                    {
                        m_SpriteTitle.gameObject.SetActive(false);
                        EffectLoader.LoadEffectAsync(info.m_RoomIconName.m_strName, OnLoadTransformTitle);
                        m_TitleRes = info.m_RoomIconName.m_strName;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Destroys the effect instance, releases its resource with the same callback it was loaded
    /// with, resets the scale factor to 1 and hides the sprite; m_TitleID is left for the caller to
    /// set.
    /// </summary>
    void ReleaseTransformTitle()
    {
        if (m_TransformTitleGo != null)
        {
            Destroy(m_TransformTitleGo);
        }
        m_TransformTitleGo = null;
        if (!string.IsNullOrEmpty(m_TitleRes))
        {
            EffectLoader.ReleaseEffect(m_TitleRes, OnLoadTransformTitle);
        }
        m_TitleRes = null;
        m_TransformScale = 1f;
        if (m_SpriteTitle != null)
        {
            m_SpriteTitle.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Callback for the async title effect; it reads the id current at load time, so a title
    /// changed meanwhile was already released by ReleaseTransformTitle.
    /// </summary>
    void OnLoadTransformTitle(string assetName)
    {
        GameObject prefab = EffectLoader.GetEffectSource(assetName);
        if (prefab != null)
        {
            // The instance keeps its world transform when reparented, so rotation and scale are
            // copied back from the prefab as local values.
            m_TransformTitleGo = Instantiate(prefab) as GameObject;
            m_TransformTitleGo.transform.parent = m_TransformContent;

            CTitleInfo info = TitleDataMgr.GetTitleInfoByID(m_TitleID);
            if (info != null)
            {
                m_TitleWidth = info.m_TitleEffectWidth;
            }

            // 位置旋转缩略
            m_TransformTitleGo.transform.localRotation = prefab.transform.localRotation;
            m_TransformTitleGo.transform.localScale = prefab.transform.localScale;

            CommonFunc.SetLayer(m_TransformTitleGo, GameLayer.Player_Title, true);

            // Particle start sizes are enlarged once at load, e.g. 0.2 becomes 0.29; the factor is
            // then reset to 1 so this enlarged size is the base ResetTransformTitleScale works
            // from.
            ParticleSystem[] particls = m_TransformTitleGo.GetComponentsInChildren<ParticleSystem>();
            if (particls != null && particls.Length > 0)
            {
                float oldValue = 0f;
                for (int i = 0; i < particls.Length; i++)
                {
                    oldValue = particls[i].startSize;
                    particls[i].startSize = oldValue * 1.45f;
                }
            }
            m_TransformScale = 1f;
        }
        // Runs even when no prefab was found, so a sprite title still gets placed.
        RefreshPos_TransformTitle();
    }

    /// <summary>
    /// Rescales particles from the current factor to the new one: a start size of 0.29 at factor 1
    /// becomes 0.58 for scale 2, and a later call with 0.5 gives 0.58 / 2 * 0.5 = 0.145. The scale
    /// should be nonzero, since the next call divides by it; with no loaded effect nothing changes,
    /// not even the factor.
    /// </summary>
    public void ResetTransformTitleScale(float scale)
    {
        if(m_TransformTitleGo != null)
        {
            ParticleSystem[] particls = m_TransformTitleGo.GetComponentsInChildren<ParticleSystem>();
            if (particls != null && particls.Length > 0)
            {
                float oldValue = 0f;
                for (int i = 0; i < particls.Length; i++)
                {
                    oldValue = particls[i].startSize;
                    particls[i].startSize = oldValue / m_TransformScale * scale;
                }
            }
            m_TransformScale = scale;
        }
    }

	/// <summary>
	/// NPC names take the serialized colour and trigger no repositioning.
	/// </summary>
	public void SetNpcName(string name)
	{
		m_NameLabel.text = name;
		m_NameLabel.color = m_NpcColor;
	}
	
	/// <summary>
	/// An empty or null name hides the area and drops the name area back to height 0. Otherwise the
	/// label copies the name label's colour, so SetPlayerName should run first.
	/// </summary>
	public void SetDanceGroup(string danceGroup, byte posLev, byte badgeid, byte effectId)
    {
        if (!string.IsNullOrEmpty(danceGroup))
        {

            m_DanceGroup.font = GlobalValue.s_UIFont;
            m_DanceGroup.text = danceGroup;
            m_DanceGroup.color = m_NameLabel.color;

            ChangeDanceGroupPos(posLev);

            Vector3 posChgGo = Vector3.zero;
            Vector3 posChgTuanhui = Vector3.zero;

            // Printed width times the label's x scale is the on-screen width. With a width of 100,
            // scale 0.01 and label x 0, the position sprite goes to x 0.5 at the right end and the
            // badge to x -0.5 at the left end.
            Vector2 size = m_DanceGroup.font.CalculatePrintedSize(m_DanceGroup.text, m_DanceGroup.supportEncoding, m_DanceGroup.symbolStyle);

            posChgGo.x = m_DanceGroup.transform.localPosition.x + ((size.x * m_DanceGroup.cachedTransform.localScale.x) / 2);
            posChgTuanhui.x = m_DanceGroup.transform.localPosition.x - ((size.x * m_DanceGroup.cachedTransform.localScale.x) / 2);

            m_DanceGroupPosGo.transform.localPosition = posChgGo;
            m_danceGroupTuanhui.transform.localPosition = posChgTuanhui;

            // Lifts the name area above the dance-group label before the badge and effect are
            // requested.
            RefreshPos_Area(true);

            ChangeDanceGroupTuanhuiBadgeAndEffect(badgeid, effectId);
        }
        else
        {
            RefreshPos_Area(false);
        }

    }

    public void StartCreateMedalIcon(Dictionary<byte, string> dicMedalIcon)
    {
        SetMedalIcon(dicMedalIcon);
    }

    /// <summary>
    /// The argument must be a Dictionary&lt;byte, string&gt;, or the cast throws. Icons follow the
    /// order of MedalData.ListEquipMedalTypes, and keys missing from that list are ignored.
    /// </summary>
    public void SetMedalIcon(object dicObj)
    {
        Dictionary<byte, string> dicMedalIcon = (Dictionary<byte, string>)dicObj;

        // Deactivates every pooled node and resets the use index, so the loop below hands out
        // nodes from index 0 again.
        FreeEmptyMedalItemNode(0);
        m_nMedalUsePos = 0;

        int nValudNum = 0;
        for (int i = 0; i < MedalData.ListEquipMedalTypes.Count; i++)
        {
            byte byMedalType = MedalData.ListEquipMedalTypes[i];
            if (dicMedalIcon.ContainsKey(byMedalType))
            {
                MedalGlodIcon medalIcon = GetEmptyItemNode();
                if (medalIcon != null)
                {
                    medalIcon.InitIcon(dicMedalIcon[byMedalType], GameLayer.Player_Title);
                }
                nValudNum++;
            }
        }

        Vector3 chgPos = m_medalGrid.transform.localPosition;
        // Centres the row: 3 icons with CellWidth 0.2 move the grid to x = -(3 - 1) * 0.2 / 2 =
        // -0.2. With no icons the grid shifts right by half a cell, but no nodes are active.
        float startPosX = -(nValudNum - 1) * m_medalGrid.CellWidth / 2;
        m_medalGrid.transform.localPosition = new Vector3(startPosX, chgPos.y, chgPos.z);

        RefreshPos_Medal();
    }

    /// <summary>
    /// Reuses the node at m_nMedalUsePos if the pool has one, otherwise clones the template, adds
    /// it to the pool and grid and turns it 180 degrees about Y. The index advances even when no
    /// node could be produced.
    /// </summary>
    MedalGlodIcon GetEmptyItemNode()
    {
        MedalGlodIcon returnObj = null;
        if (m_ListMedalItem.Count <= m_nMedalUsePos)
        {
            GameObject itemObj = (GameObject)GameObject.Instantiate(m_preMedalIcon.gameObject);
            if (itemObj != null)
            {
                returnObj = itemObj.GetComponent<MedalGlodIcon>();
                m_ListMedalItem.Add(returnObj);
                m_medalGrid.AddItemToGrid(itemObj);
                returnObj.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            }
        }
        else
        {
            returnObj = m_ListMedalItem[m_nMedalUsePos];
        }
        if (returnObj != null)
        {
            returnObj.gameObject.SetActive(true);
        }
        else
        {
            Debug.LogError("PlayerTitle GetEmptyItemNode, returnObj can not be null.");
        }
        m_nMedalUsePos++;
        return returnObj;
    }

    /// <summary>
    /// The use index resets to 0 whatever nPos is, so callers treat every node as free; nodes from
    /// nPos on are freed and hidden, and an nPos past the end does nothing else.
    /// </summary>
    void FreeEmptyMedalItemNode(int nPos)
    {
        m_nMedalUsePos = 0;
        if (nPos >= m_ListMedalItem.Count)
        {
            return;
        }
        for (int i = nPos; i < m_ListMedalItem.Count; i++)
        {
            m_ListMedalItem[i].FreeResources();
            m_ListMedalItem[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Picks sprite "wt_" plus the level, e.g. level 3 gives "wt_3". Levels above 4 or an empty
    /// dance-group label hide the sprite.
    /// </summary>
    public void ChangeDanceGroupPos(byte position)
    {
		if((position >= 0 && position <= 4 && !string.IsNullOrEmpty(m_DanceGroup.text)))
		{
            m_DanceGroupPosGo.SetActive(true);
            m_DanceGroupPos.spriteName = "wt_" + position;
            Vector3 scale = GlobalFunc.SpriteScale(m_DanceGroupPos.atlas, m_DanceGroupPos.spriteName);
            m_DanceGroupPos.transform.localScale = scale;
		}
		else
		{
            m_DanceGroupPosGo.SetActive(false);
        }

    }

    /// <summary>
    /// Icon callback; the badge gets 0.65 of the texture scale, and the effect parent's x moves to
    /// minus half the badge's x scale, e.g. a scaled width of 40 puts it at -20. A missing texture
    /// or badge widget only logs an error.
    /// </summary>
    private void LoadIconFinish(string strIcon)
    {
        Texture texTem = IconLoader.GetTexture(strIcon);
        if (texTem != null)
        {
            if (m_danceGroupTuanhuiBadgeSP != null)
            {
                m_danceGroupTuanhuiBadgeSP.mainTexture = texTem;
                Vector3 scale = CommonFunc.GetTextureScale(texTem);
                scale *= 0.65f;
                m_danceGroupTuanhuiBadgeSP.transform.localScale = scale;

                Vector3 vBadgeBGPosition = m_danceGroupTuanhuiEffectTF.localPosition;
                vBadgeBGPosition.x = -(m_danceGroupTuanhuiBadgeSP.transform.localScale.x / 2);
                m_danceGroupTuanhuiEffectTF.localPosition = vBadgeBGPosition;
            }
            else
            {
                Debug.LogError("PlayerTitle LoadIconFinish,m_danceGroupTuanhuiBadgeSP can not be null.");
            }
        }
        else
        {
            Debug.LogError("PlayerTitle LoadIconFinish,there is no Icon: " + strIcon);
        }

    }

    /// <summary>
    /// A badge id of 0 skips the texture load but keeps the previous texture on the widget; the
    /// effect is replaced on every call while the area object is active.
    /// </summary>
    public void ChangeDanceGroupTuanhuiBadgeAndEffect(ushort nBadge, ushort nEffect)
    {
        if (m_danceGroupTuanhui.activeSelf)
        {
            m_nBadgeId = nBadge;
            if (m_nBadgeId > 0)
            {
                IconLoader.LoadTextureAsync("t_tuan_" + nBadge, LoadIconFinish);
            }

            m_nEffect = nEffect;
            RepleaceEffect();
        }
    }

    public void RemoveDanceGroup()
    {
        RefreshPos_Area(false);
    }

	/// <summary>
	/// A type strictly between None and Max gets its localized "CoupleType_" tip and a space before
	/// the name; other types show the bare name. The name width changes, so dependent positions are
	/// refreshed as in SetPlayerName.
	/// </summary>
	public void SetWeddingPlayerType(byte type, string name)
	{
        string strNewName = string.Empty;
        if (type > (byte)EWeddingPlayerType.eWeddingPlayerType_None && type < (byte)EWeddingPlayerType.eWeddingPlayerType_Max)
        {
            strNewName = SystemTips.GetTipsContent("CoupleType_" + type) + " " + name;
        }
        else
        {
            strNewName = name;
        }
        m_NameLabel.text = strNewName;
        
        RefreshPos_VIPIcon();

        RefreshPos_WeddingRing();

        RefreshPos_TransformTitle();
    }

    // 刷新位置
    void RefreshPos_Area(bool bShowDanceGroup)
    {
        float fAreaRefreshPosY = 0f;
        if (bShowDanceGroup)
        {
            m_goDanceGroupArea.SetActive(true);
            fAreaRefreshPosY = m_DanceGroup.transform.localPosition.y + m_DanceGroup.transform.localScale.y+0.05f;
        }
        else
        {
            m_goDanceGroupArea.SetActive(false);
            if (m_OwnPlayer != null)
            {
                UnloadEffectSync(m_effectBase);
            }
        }
        Vector3 posTemp = m_goRoleNameArea.transform.localPosition;
        posTemp.y = fAreaRefreshPosY;
        m_goRoleNameArea.transform.localPosition = posTemp;
        if (m_ringObj != null)
        {
            Vector3 posRing = m_ringObj.transform.localPosition;
            posRing.y = fAreaRefreshPosY;
            m_ringObj.transform.localPosition = posRing;
        }
        RefreshPos_Medal();
    }

    // 刷新VIPIcon的位置
    void RefreshPos_VIPIcon()
    {
        //vip图标后移
        if (m_NameLabel.font != null)
        {
            Vector3 idx = m_VIPIconInitPos;

            Vector2 size = m_NameLabel.font.CalculatePrintedSize(m_NameLabel.text, m_NameLabel.supportEncoding, m_NameLabel.symbolStyle);

            idx.x += (size.x * m_NameLabel.cachedTransform.localScale.x)/2;

            m_goVIPIcon.transform.localPosition = idx;
        }
    }

    /// <summary>
    /// Keeps the medal row 0.16 above the name area; only y changes, so the centring from
    /// SetMedalIcon is kept.
    /// </summary>
    void RefreshPos_Medal()
    {
        Vector3 idx = m_medalGrid.transform.localPosition;
        
        idx.y = m_goRoleNameArea.transform.localPosition.y + 0.16f;     
       
        m_medalGrid.transform.localPosition = idx;
    }

    /// <summary>
    /// Places the title to the left of the name. x is 0 minus half the name width times the title's
    /// root scale (1.058 times larger for a boy owner), minus half the title width, minus the ring
    /// width when a ring exists, minus a gap of 10 for effects or 5 for sprites. With half-width
    /// 40, root scale 1, title width 60 and no ring, an effect ends at -40 - 30 - 10 = -80.
    /// </summary>
    public void RefreshPos_TransformTitle()
    {
        if (m_NameLabel.font != null &&  m_TitleID != 0)
        {
            Vector3 pos = Vector3.zero;
            Vector2 size = m_NameLabel.font.CalculatePrintedSize(m_NameLabel.text, m_NameLabel.supportEncoding, m_NameLabel.symbolStyle);
            float nameLabelLeftWidth = size.x * m_NameLabel.cachedTransform.localScale.x * 0.5f;

            if (m_TransformTitleGo != null)
            {
                Vector3 localScale = CommonFunc.GetRootScale(m_TransformTitleGo);
                if (m_OwnPlayer != null && m_OwnPlayer.RoleAttr != null && m_OwnPlayer.RoleAttr.IsBoy)
                {
                    localScale *= 1.058f;
                }
                pos.x -= nameLabelLeftWidth * localScale.x;
                pos.x -= (m_TitleWidth * 0.5f);
                
                if (m_ringObj != null)
                {
                    pos.x -= (CommonFunc.GetMeshFilterWidth(m_ringObj.GetComponent<MeshFilter>()) * localScale.x);
                }
                pos.x -= 10;
                m_TransformTitleGo.transform.localPosition = pos;
            }
            else if (m_SpriteTitle != null)
            {
                // For sprite titles the width is taken from the sprite's current x scale, which
                // SetClothEffectTransformTitle set from the atlas.
                m_TitleWidth = m_SpriteTitle.cachedTransform.localScale.x;
                Vector3 localScale = CommonFunc.GetRootScale(m_SpriteTitle.gameObject);
                if (m_OwnPlayer != null && m_OwnPlayer.RoleAttr != null && m_OwnPlayer.RoleAttr.IsBoy)
                {
                    localScale *= 1.058f;
                }
                pos.x -= nameLabelLeftWidth * localScale.x;
                pos.x -= (m_TitleWidth * 0.5f);
                
                if (m_ringObj != null)
                {
                    pos.x -= (CommonFunc.GetMeshFilterWidth(m_ringObj.GetComponent<MeshFilter>()) * localScale.x);
                }
                pos.x -= 5;
                m_SpriteTitle.transform.localPosition = pos;
            }
        }
    }

    /// <summary>
    /// Shows or hides the whole medal row without touching the pooled icons.
    /// </summary>
    public void EnableMedalIcons(bool isEnable)
    {
        if (m_medalGrid != null)
        {
            m_medalGrid.gameObject.SetActive(isEnable);
        }
        else
        {
            Debug.LogError("PlayerTitle EnableMedalIcons,m_medalGrid can not be null.");
        }
    }

    /// <summary>
    /// Invalid clears only the active state; the sprite and scale are updated only when valid.
    /// </summary>
    public void SetVIPIcon(bool bValid, ushort nLevel)
	{
        m_goVIPIcon.SetActive(bValid);
        if (bValid)
		{
            m_spriteVIP.spriteName = VIPData.GetVIPSpriteName(bValid, nLevel);
            Vector3 scale = GlobalFunc.SpriteScale(m_spriteVIP.atlas, m_spriteVIP.spriteName);
			m_spriteVIP.transform.localScale = scale;
		}
	}
	
	/// <summary>
	/// Shows text such as "+50exp" for exp 50, placed at the name area's height plus the name
	/// label's y scale so it starts above the name.
	/// </summary>
	public void AddExpEffect(int exp)
	{
		if(m_HUDText!=null)
		{
			string text = "+" + exp + "exp";
			float fTemp = m_goRoleNameArea.transform.localPosition.y + m_NameLabel.transform.localScale.y;
			Vector3 posTemp = m_HUDText.transform.localPosition;
			posTemp.y = fTemp;
			m_HUDText.transform.localPosition = posTemp;
			m_HUDText.Add(text, Color.green, 0);
		}
	}

    /// <summary>
    /// Only runs when an owner is set; the same holder is reused, so the coroutine first unloads
    /// whatever it held.
    /// </summary>
    private void RepleaceEffect()
    {
        if (m_OwnPlayer != null)
        {
            if (m_effectBase == null)
                m_effectBase = new EffectElemTuanhui();

            m_effectBase.tf = m_danceGroupTuanhuiEffectTF;
            m_effectBase.Pos = m_effectBase.tf.position;
            StartCoroutine(LoadEffectPartAsyn(m_effectBase, m_nEffect, false));
        }
    }

    /// <summary>
    /// Unloads the holder's current effect, then loads the new one only if the id has data and its
    /// name differs from the holder's name. The nested iterator is driven by hand, yielding one
    /// frame per step. When requested, the loading indicator is shown before and hidden after,
    /// including when nothing is loaded.
    /// </summary>
    public IEnumerator LoadEffectPartAsyn(EffectBase effectBase, ushort nEffectId,
        bool bShowLoading)
    {
        if (bShowLoading)
        {
            LoadingMgr.ShowLoading(true);
        }

        UnloadEffectSync(effectBase);

        CTuanhuiEffectInfo effectInfo =
				EffectInfoMgr.GetTuanhuiEffectInfoById(nEffectId);

		if (null != effectInfo &&
                !effectBase.EffectName.Equals(effectInfo.m_name))
		{
            effectBase.EffectName = effectInfo.m_name;

			IEnumerator itor = _LoadEffectAsync(effectBase);
			while (itor.MoveNext()) {
				yield return null;
			}		
		}

        if (bShowLoading)
        {
            LoadingMgr.ShowLoading(false);
        }
	}

	// 带名称等待机制的接口
	private IEnumerator _LoadEffectAsync(EffectBase effectBase)
	{
		if (!string.IsNullOrEmpty(effectBase.EffectName)) {
			
			IEnumerator itor = EffectLoader.LoadEffectSync(effectBase.EffectName);
			while (itor.MoveNext()) {
				yield return null;
			}
			GameObject effectAsset = EffectLoader.GetEffectSource(effectBase.EffectName);
			
			if (null != effectAsset) {
                effectBase.EffectMain = (GameObject)Instantiate(effectAsset);
                effectBase.EffectMain.transform.parent = ((EffectElemTuanhui)effectBase).tf;
                effectBase.EffectMain.transform.localPosition = Vector3.zero;
                effectBase.EffectMain.transform.localScale = Vector3.one;

                // 重新计算特效缩放
                Vector3 scale = m_danceGroupTuanhuiEffectTF.localScale;
                scale = CommonFunc.GetRootScale(m_danceGroupTuanhuiEffectTF.gameObject);
                m_danceGroupTuanhuiEffectTF.localScale = scale;

				CommonFunc.SetLayer(effectBase.EffectMain, GameLayer.Player_Title, true);
			}
		}
	}

	/// <summary>
	/// Acts only when the holder has both a name and a live instance. The reference is cleared
	/// before Destroy, the resource is released by name, and the name is emptied so the next load
	/// of the same effect is not skipped.
	/// </summary>
	public void UnloadEffectSync(EffectBase effectBase)
	{
        if (effectBase != null && !string.IsNullOrEmpty(effectBase.EffectName)){

			GameObject tem = effectBase.EffectMain;
			if (null != tem) {

                effectBase.EffectMain = null;
				Destroy(tem);
				EffectLoader.ReleaseEffect(effectBase.EffectName);
                effectBase.EffectName = string.Empty;
            }
		}
	}

    //退出房间（解散房间或作为玩家退出）及跳转房间时用到
    public void UnloadPlayerTitleEffect()
    {
        // The ring goes first; its unload re-places the transform title before that title is
        // released as well.
        UnLoadWeddingRing();

        UnLoadTuanhui();

        UnloadMedal();

        ReleaseTransformTitle();
    }

    /// <summary>
    /// Releases the badge texture with the same callback used to load it, and zeroes the id so a
    /// second call does nothing.
    /// </summary>
    void UnLoadTuanhui()
    {
        UnloadEffectSync(m_effectBase);
        if (m_nBadgeId > 0)
        {
            IconLoader.ReleaseTexture("t_tuan_" + m_nBadgeId, LoadIconFinish);
            m_nBadgeId = 0;
        }
    }

    /// <summary>
    /// Frees each node's resources before destroying the pooled objects.
    /// </summary>
    void UnloadMedal()
    {
        FreeEmptyMedalItemNode(0);
        // Destroys the pooled objects and clears the list, so a later SetMedalIcon creates new
        // nodes.
        for (int i = 0; i < m_ListMedalItem.Count; i++)
        {
            if (m_ListMedalItem[i] != null)
            {
                DestroyObject(m_ListMedalItem[i].gameObject);
            }
        }
        m_ListMedalItem.Clear();
    }

    /// <summary>
    /// Only acts when a ring load was started. The ring is detached before Destroy, which Unity
    /// defers to the end of the frame, so it stops counting as a child of m_RingTransform at once.
    /// The title is re-placed afterwards because it no longer needs to clear the ring.
    /// </summary>
    void UnLoadWeddingRing()
    {
        if (!string.IsNullOrEmpty(m_ringEffectName))
        {
            if (m_ringObj != null)
            {
                m_ringObj.transform.parent = null;

                GameObject ringObj = m_ringObj;
                m_ringObj = null;
                Destroy(ringObj);
            }
            EffectLoader.ReleaseEffect(m_ringEffectName);
            m_RingParent.SetActive(false);
            m_ringEffectName = string.Empty;
        }
        RefreshPos_TransformTitle();
    }

    /// <summary>
    /// Id 0 only unloads. Any other id unloads the old ring, shows the ring parent and stores the
    /// effect name before loading, so an unload during the load still releases it. The load is
    /// stepped one frame at a time.
    /// </summary>
    public IEnumerator LoadWeddingRingAsync(uint weddingRingID)
    {
        if (weddingRingID <= 0)
        {
            UnLoadWeddingRing();
        }
        else
        {
            UnLoadWeddingRing();

            m_RingParent.SetActive(true);

            CWeddingRingEffectInfo effectInfo = EffectInfoMgr.GetWeddingRingEffectInfoByItemId(weddingRingID);

            if (effectInfo != null)
            {
                m_ringEffectName = effectInfo.m_RingEffectName;

                IEnumerator itor = EffectLoader.LoadEffectSync(m_ringEffectName);
                while (itor.MoveNext())
                {
                    yield return null;
                }

                GameObject effectAsset = EffectLoader.GetEffectSource(m_ringEffectName);

                if (null != effectAsset)
                {
                    m_ringObj = (GameObject)Instantiate(effectAsset);

                    // The instance's scale is read before reparenting, while it still holds the
                    // prefab's value.
                    Vector3 ringLocalScale = m_ringObj.transform.localScale;

                    m_ringObj.transform.parent = m_RingTransform;

                    int childCount = m_ringObj.transform.childCount;
                    for (int i = 0; i < childCount; i++)
                    {
                        Transform ringTransform = m_ringObj.transform.GetChild(i);
                        // Only direct children containing particles are rescaled, to their root
                        // scale multiplied component-wise by the prefab's scale.
                        if (ringTransform != null && ringTransform.GetComponentsInChildren<ParticleSystem>().Length > 0)
                        {
                            ringTransform.localScale = Vector3.Scale(CommonFunc.GetRootScale(ringTransform.gameObject), ringLocalScale);
                        }
                    }
                    RefreshPos_WeddingRing();
                    CommonFunc.SetLayer(m_ringObj, GameLayer.Player_Title, true);
                }
            }
        }
    }

    /// <summary>
    /// Puts the ring at the name area's height, just left of the name: x = -(half name width + half
    /// ring width + 0.03), e.g. -(0.5 + 0.1 + 0.03) = -0.63. The title is re-placed afterwards
    /// because it sits left of the ring.
    /// </summary>
    void RefreshPos_WeddingRing()
    {
        if (m_NameLabel.font != null && m_ringObj != null)
        {
            float fRingLength = CommonFunc.GetMeshFilterWidth(m_ringObj.GetComponent<MeshFilter>());
            Vector3 posRing = Vector3.zero;
            posRing.y = m_goRoleNameArea.transform.localPosition.y;

            // 因为+后的样式有些与设计的不一样,误差大约是(m_NameLabel.transform.localScale.x - 15)/80,
            // 所以将字体的缩放处理都在+后的样式部分处理,m_LevelLabelParent物体不做缩放处理,那么统一用0.03来代替，
            // 即 -(m_NameLabel.transform.localScale.x - 15)/2 个像素
            Vector2 size = m_NameLabel.font.CalculatePrintedSize(m_NameLabel.text, m_NameLabel.supportEncoding, m_NameLabel.symbolStyle);
            posRing.x -= ((size.x * m_NameLabel.cachedTransform.localScale.x) / 2 + fRingLength / 2 + 0.03f);

            m_ringObj.transform.localPosition = posRing;
        }

        RefreshPos_TransformTitle();
    }
    
    /// <summary>
    /// Reads progress for effect types 1 to 7 into slots 0 to 6, and shows the effect when any slot
    /// is exactly 100. Otherwise a pending load is stopped, the instance destroyed and its prefab
    /// released. Without RoleItem nothing changes.
    /// </summary>
    public void ShowSevenColor(uint suitID)
    {
        ushort[] progress = new ushort[7];
        if (m_OwnPlayer.RoleItem != null)
        {
            ClothEffectSevenColorProgress sevenColorProcess = m_OwnPlayer.RoleItem.GetClothEffectSevenColorProgress(suitID);
            bool show = false;
            if(sevenColorProcess != null)
            {
                for(int i = 0; i < progress.Length; i++)
                {
                    progress[i] =  sevenColorProcess.GetProgress((ClothEffectSevenColorType)(i+1));
                    if(progress[i] == 100)
                    {
                        show = true;
                    }
                }
            }

            if (show)
            {
                // Started by name so the StopCoroutine(string) call below can stop it; Unity only
                // stops string-started coroutines this way.
                StartCoroutine("LoadSevenColor", progress);
            }
            else
            {
                StopCoroutine("LoadSevenColor");//停止加载
                if (m_SevenColor != null)//隐藏七彩特效
                {
                    Destroy(m_SevenColor.gameObject);
                    m_SevenColor = null;
                    PrefabLoader.ReleasePrefab(m_SevenColorPrefabRes);
                }
                m_HasShowSevenColorEffect = false;
            }
        }
        
    }

    /// <summary>
    /// The flag is set before the first yield, so a second call during loading does not load again.
    /// Show is called with the given progress on every call once an instance exists.
    /// </summary>
    IEnumerator LoadSevenColor(object obj)
    {
        ushort[] process = obj as ushort[];

        if (!m_HasShowSevenColorEffect)
        {
            m_HasShowSevenColorEffect = true;
            if (m_SevenColor == null)
            {
                IEnumerator itor = PrefabLoader.LoadPrefabSync(m_SevenColorPrefabRes, false);
                while (itor.MoveNext())
                {
                    yield return null;
                }

                UnityEngine.Object o = PrefabLoader.GetPrefab(m_SevenColorPrefabRes);
                if (o != null)
                {
                    GameObject sevenColor = Instantiate(o) as GameObject;
                    sevenColor.transform.parent = m_SevenColorArea;
                    sevenColor.transform.localScale = Vector3.one;
                    sevenColor.transform.localPosition = Vector3.zero;
                    m_SevenColor = sevenColor.GetComponent<PlayerTitleSevenColor>();
                }
            }
        }

        if (m_SevenColor != null)
        {
            m_SevenColor.Show(process);
        }
    }

    /// <summary>
    /// Only toggles the area's visibility; the loaded effect is kept.
    /// </summary>
    public void SetSevenColor(bool show)
    {
        m_SevenColorArea.gameObject.SetActive(show);
    }
}
