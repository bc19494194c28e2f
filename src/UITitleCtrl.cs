/*
 * Runs the title window. On show it lists the main player's titles as rows, each told whether it
 * is owned and which title is current. It also previews one title with its sprite or loaded
 * particle effect, its description, stars and remaining time. Choosing a row sends a change
 * request and previews that title at once; a successful reply broadcasts TITLE_SELECTED so the
 * rows can update their marks. Update refreshes the remaining time once a second, and an expiry
 * sync rebuilds the list. Hiding or disabling the window releases the effect.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Network.Player;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Data.Title;
using PrideLor.Client.Logic;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Loader;
using PrideLor.Client.Data.Tips;

public class UITitleCtrl : UIWnd
{
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;
    [SerializeField]
    private GameObject m_GPrefab;
    [SerializeField]
    private UISprite m_SpriteTitle;
    [SerializeField]
    private Transform m_TitleParent;
    [SerializeField]
    private UILabel m_StrContent; 
    [SerializeField]
    private UILabel m_StrUseTimes;
    [SerializeField]
    private TweenScale m_TweenScale;
    [SerializeField]
    private GameObject[] m_StarList;

	/// <summary>
	/// Holds the name of the effect asset that is loading or held, so ReleaseTransformTitle can
	/// release it; null or empty means none.
	/// </summary>
	private string m_StrTitleRes=string.Empty;

    /// <summary>
    /// Holds the remaining time from the title system: 0 means not owned, -1 means permanent, and
    /// any other value is a countdown shown by Update.
    /// </summary>
    private float m_fTimes = 0;
    /// <summary>
    /// Counts seconds since the last time refresh; a preview sets it to 60 so the next Update
    /// refreshes at once.
    /// </summary>
    private float m_eslapedTimes = 0;

    private bool m_IsShowTime = false;

    private GameObject m_TitleGameObj;

    private PlayerBase m_MainPlayer;
    
    //当前选中的称号
    private CTitleInfo m_TitleInfo;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_title; }
    }

    protected override void Awake()
    {
        base.Awake();

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeTitleResult, OnChangeTitleResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncTitleInfo, OnTitleMiss);
        m_SpriteTitle.gameObject.SetActive(false);
    }

    public override void OnShowWnd(WndData wndData)
    {
        base.OnShowWnd(wndData);
        InitUI();
    }

    public void RequestChangeTitle(CTitleInfo titleInfo)
    {
        GameMsg_C2S_ChangeTitle request = new GameMsg_C2S_ChangeTitle();
        // A title that is already selected is sent as id 0, which asks to clear it. The preview
        // still shows the clicked title in either case.
        bool result = m_MainPlayer.RoleTitleSystem.IsSelected(titleInfo.m_nId);
        if (result)
        {
            request.m_nTittleID = 0;
        }
        else
        {
            request.m_nTittleID = titleInfo.m_nId;
        }
        NetworkMgr.SendMsg(request);
        // The preview is shown before the server replies, so it reflects the click and not yet the
        // result.
        PreviewTitleByID(titleInfo.m_nId);
    }

    private void InitUI()
    {
        uint currentTitle = 0;
        m_MainPlayer = CommonLogicData.MainPlayer;

        if (m_MainPlayer != null)
        {
            currentTitle = m_MainPlayer.RoleTitleSystem.CurrentTitle;
        }
        else 
        {  
            Debug.LogError("TitleItem init fail, PlayerBase can not be null.");
            return;
        }

        List<CTitleInfo> titleList = m_MainPlayer.RoleTitleSystem.TitleInfoList();
        // Old rows are destroyed and new ones are instantiated from the prefab on every show.
        m_SimpleGrid.DestoryItems();
        for (int i = 0; i < titleList.Count; i++)
        {
            GameObject tempTitleItem = Instantiate(m_GPrefab) as GameObject;
            if (tempTitleItem != null)
            {
                m_SimpleGrid.AddItemToGrid(tempTitleItem);
                UITitleItem tempTitleCmp = tempTitleItem.GetComponent<UITitleItem>();
                if (tempTitleCmp != null)
                {
					// A find result of 0 counts as owned; any other value shows the row as locked.
					bool tempIsGet = m_MainPlayer.RoleTitleSystem.FindTitleResult(titleList[i].m_nId)==0?true:false;
					tempTitleCmp.FillData(currentTitle, titleList[i],tempIsGet, this);
                    // With no current title, the first listed title becomes the one to preview
                    // below.
                    if (i == 0 && currentTitle == 0)
                    {
                        currentTitle = titleList[i].m_nId;
                    }
                }
                else
                {
                    Debug.LogError("can't find script");
                }
            }
        }

        // A held preview is kept; OnHideWnd clears m_TitleInfo, so each new show previews the
        // current title again.
        if (m_TitleInfo == null)
        {
            PreviewTitleByID(currentTitle); 
        }
    }

    private void PreviewTitleByID(uint titleID)
    {
        CTitleInfo titleInfo = TitleDataMgr.GetTitleInfoByID(titleID);

        // An unknown id leaves the previous preview and timer untouched.
        if (titleInfo == null)
        {
            Debug.LogError("TitleInfo is null");
            return;
        }
        m_TitleInfo = titleInfo;

        if (CommonLogicData.MainPlayer != null)
        {
            m_fTimes = CommonLogicData.MainPlayer.RoleTitleSystem.GetSurplusTime(titleInfo.m_nId);
        }

        if (m_fTimes == 0)
        {
            m_StrUseTimes.text = SystemTips.GetTipsContent("ChengHao_NoHave"); 
            m_IsShowTime = false;
        }
        else if (m_fTimes == -1)
        {
            //永久称号
            m_StrUseTimes.text = SystemTips.GetTipsContent("ChengHao_Forever"); 
            m_IsShowTime = false;
        }
        else
        {
            // A countdown starts from 60 elapsed seconds so the first Update fills in the time
            // text without waiting a second.
            m_eslapedTimes = 60f;
            m_IsShowTime = true;
        }

        m_TweenScale.Reset();

        // Any earlier particle instance is destroyed before the new icon is shown.
        if (m_TitleGameObj != null)
        {
            Destroy(m_TitleGameObj);
        }

        // Atlas icons are shown on the sprite, scaled for that atlas entry. Particle icons hide
        // the sprite and are loaded asynchronously.
        if (titleInfo.m_UIIconName.GetFlagType == TitleResFrom.FromAtlas)
        {
            m_SpriteTitle.gameObject.SetActive(true);
            m_SpriteTitle.spriteName = titleInfo.m_UIIconName.m_strName;
            m_SpriteTitle.transform.localScale = GlobalFunc.SpriteScale(m_SpriteTitle.atlas,titleInfo.m_UIIconName.m_strName);
        }
        else if (titleInfo.m_UIIconName.GetFlagType == TitleResFrom.FormParticle)
        {
            //粒子
            m_SpriteTitle.gameObject.SetActive(false);
            LoadTransformTitle(titleInfo.m_UIIconName.m_strName);
        }
        //加载称号具体文字表述
        m_StrContent.text = titleInfo.m_strContent;

        // Lights the first m_nRare stars: a rarity of 3 with five stars shows the first three.
        ShowStar(titleInfo.m_nRare);
        m_TweenScale.enabled = true;
    }

    private string ConvertSecondsToDayHour(float seconds)
    {
        GameTime gameTime = new GameTime(seconds);
        // Under one day the text shows hours and minutes, with minutes raised to at least 1;
        // otherwise it shows days and hours.
        if (gameTime.Day <= 0)  //不足一天显示时分
        {
            int iMin = gameTime.Minute;
            if (iMin <= 0)
                iMin = 1;
            return SystemTips.GetTipsContent("ChengHao_Hour_Minute",string.Empty,gameTime.Hour.ToString(),iMin.ToString()); 
        }
        else
        {
            return SystemTips.GetTipsContent("ChengHao_Day_Hour",string.Empty, gameTime.Day.ToString(), gameTime.Hour.ToString()); 
        }
    }

    void Update()
    {
        if (m_IsShowTime)
        {
            m_eslapedTimes += Time.deltaTime;
            // The remaining time is re-read and reformatted once a second, not every frame.
            if (m_eslapedTimes >= 1f)
            {
                if (CommonLogicData.MainPlayer != null && m_TitleInfo != null)
                {
                    m_fTimes = CommonLogicData.MainPlayer.RoleTitleSystem.GetSurplusTime(m_TitleInfo.m_nId);
                    if (m_fTimes < 0)
                        m_fTimes += 5f;
                    m_StrUseTimes.text = ConvertSecondsToDayHour(m_fTimes);
                }
                m_eslapedTimes = 0;
            }
        }
    }

    void TitleMissHandle()
    {
        // InitUI keeps a held preview, so the countdown is switched off here explicitly after the
        // rebuild.
        InitUI();
        m_IsShowTime = false;
    }

    void RefreshUI(uint titleID)
    {
        // The expired title's time text changes only when it is the one being previewed.
        if (m_TitleInfo != null && titleID == m_TitleInfo.m_nId)
        {
            m_StrUseTimes.text = SystemTips.GetTipsContent("ChengHao_NoHave");
        }
    }

    void ShowStar(int num)
    {
        if (m_StarList != null)
        {
            for (int i = 0; i < m_StarList.Length; ++i)
            {
                if (num > i)
                    m_StarList[i].gameObject.SetActive(true);
                else
                    m_StarList[i].gameObject.SetActive(false); 
            }
        }
    }
    
    void LoadTransformTitle(string assetName)
    {
        // The previous effect is released before the new one is requested. The callback later
        // instantiates the effect under m_TitleParent.
        ReleaseTransformTitle();
        m_StrTitleRes = assetName;
		EffectLoader.LoadEffectAsync(assetName, OnLoadTransformTitle);
    }

    void OnLoadTransformTitle(string assetName)
    {
        var effectSource = EffectLoader.GetEffectSource(assetName);
        if (effectSource != null)
        {
            m_TitleGameObj = Instantiate(effectSource)as GameObject;
            m_TitleGameObj.transform.parent =  m_TitleParent;
            // The effect gets unit scale and a local z of -1 under the parent, and keeps the
            // source's own rotation.
            m_TitleGameObj.transform.localScale = Vector3.one;
            m_TitleGameObj.transform.localPosition = new Vector3(0, 0, -1);
            m_TitleGameObj.transform.localRotation = effectSource.transform.localRotation;
            CommonFunc.SetLayer(m_TitleGameObj, GameLayer.UI, true, GameLayer.NONE);
        }
    }

    void ReleaseTransformTitle()
    {
        if (m_TitleGameObj != null)
        {
            Destroy(m_TitleGameObj);
        }
        if (!string.IsNullOrEmpty(m_StrTitleRes))
        {
			// Releases the effect using the same name and callback that were used to load it.
			EffectLoader.ReleaseEffect(m_StrTitleRes, OnLoadTransformTitle);
        }
        m_SpriteTitle.gameObject.SetActive(false);
        m_TitleGameObj = null;
        m_StrTitleRes = null;
    }

    void OnChangeTitleResult(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeTitleResult result = msg as GameMsg_S2C_ChangeTitleResult;
        // On success every enabled title row hears the broadcast. A cleared title (id 0) is not
        // previewed, so the panel keeps what it showed.
        if (result.m_ErrorCode == 0)
        {
            //广播称号改变
            Messenger<uint>.Broadcast("TITLE_SELECTED", result.m_TitleID);
            if (result.m_TitleID != 0)
            {
                PreviewTitleByID(result.m_TitleID); 
            }
        }
        else
        {
            // The error code is appended to the tip key, so code 3 reads the key
            // ChengHaoChange_Error_3.
            string temStr = SystemTips.GetTipsContent("ChengHaoChange_Error_" + result.m_ErrorCode); 
            DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(temStr); 
        }
    }

    void OnTitleMiss(GameMsgBase msg)
    {
        GameMsg_S2C_SyncTitleInfo info = msg as GameMsg_S2C_SyncTitleInfo;
        // Only a zero duration is handled; other sync values are ignored here.
        if (info.m_nDurationTime == 0) //称号过期
        {
            TitleMissHandle();
            RefreshUI(info.m_nTitleID);
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable(); 
        // Both disable and hide call the release. It is repeatable because it nulls the instance
        // and the asset name.
        ReleaseTransformTitle(); 
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();
        m_SimpleGrid.DestoryItems();
        ReleaseTransformTitle(); 
        // Clearing the preview makes the next InitUI preview the current title again.
        m_TitleInfo = null;
        m_MainPlayer = null;
    }

    void OnClickClose()
    {
        UIMgr.CloseUI(this);
    }
}
