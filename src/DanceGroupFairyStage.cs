/*
 * Displays the details of one fairy level: level number, remaining challenges, score progress,
 * song and mode, join rewards and a featured reward. ShowStage fills it for a given level, while
 * ShowDefaultStage resets it to "unknown" placeholders. Both read the current level, score and
 * song from the static DanceGroupFairyData. Real progress and song therefore appear only for the
 * current level while the event state is Start. Reward slots come from an item cache that is
 * created on first use and reset on every display.
 */
using System.Collections;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Model;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network.Music;

public class DanceGroupFairyStage : NetMonoBehaviour
{
    #region SerializeField

    #region InstanceItem

    [SerializeField]
    private UILabel m_LblLevel;

    [SerializeField]
    private UILabel m_LblCurRate;

    [SerializeField]
    private UILabel m_LblCurScore;

    [SerializeField]
    private UISlider m_SliderCurScore;

    [SerializeField]
    private UILabel m_LblChallenge;

    [SerializeField]
    private UILabel m_LblModeName;

    [SerializeField]
    private DanceGroupFairySongItem m_SongItem;

    [SerializeField]
    private GameObject m_GoRewardItem;

    [SerializeField]
    private UIDraggablePanel m_PanelReward;

    [SerializeField]
    private UISimpleGrid m_GridJoinReward;

    [SerializeField]
    private UIImageButton m_BtnStart;

    [SerializeField]
    private CreatePrefab m_PrefabShowReward;

    [SerializeField]
    private CreatePrefab m_PrefabModeItem;

    #endregion

    [SerializeField]
    private Vector3 m_RewardOffset = Vector3.zero;

    #endregion

    #region Data

    private DragpanelItemCache<GlobUI_GoodsItem> m_JoinRewardCache;
    private MusicChooseUI_ModeItem m_ModeItem;
    private GlobUI_GoodsItem m_ShowRewardItem;
    /// <summary>
    /// Id of the displayed level. 0 means no level, which RefreshScore and ShowSong treat as
    /// unknown.
    /// </summary>
    private int m_ShowingId = 0;

    #endregion
    #region GameLogic

    /// <summary>
    /// Resets the panel to placeholders for level 0 and enables the start button.
    /// </summary>
    public void ShowDefaultStage()
    {
        m_ShowingId = 0;
        RefreshLevel(0);
        RefreshChallengeCount();
        RefreshScore();
        RefreshChallengeCount();
        ShowSong();
        ShowRewards(null, null);
        m_BtnStart.isEnabled = true;
    }

    protected override void OnDisable()
    {
	    base.OnDisable();
        // Counterpart of the true broadcast in ShowSong. It also releases the song icon texture.
        Messenger<bool>.Broadcast("UI_MusicChoose_LoadModeAtlas", false);
        m_SongItem.ReleaseTexture();
    }

    /// <summary>
    /// Coroutine that shows a specific level. The start button is enabled only when this is the
    /// level currently in progress. The song and the reward panel position are set one frame later,
    /// after the yield.
    /// </summary>
    public IEnumerator ShowStage(FairyLevelInfo info)
    {
        CreatePrefab();
        m_ShowingId = info.m_nLevelId;
        RefreshLevel(info.m_nLevelId);
        RefreshChallengeCount();
        RefreshScore();
        m_BtnStart.isEnabled = m_ShowingId == DanceGroupFairyData.m_nCurLevelId;
        RewardItemElem showReward = null;
        if(info.m_ShowRewardList != null && info.m_ShowRewardList.Count > 0)
        {
            // Only the first entry of the show list is featured.
            showReward = info.m_ShowRewardList[0];
        }
        ShowRewards(info.m_JoinReward, showReward);
        yield return null;
        ShowSong();
        m_PanelReward.ResetPosition();
    }

    private void CreatePrefab()
    {
        // Creates the featured reward item and the mode item. m_ShowRewardItem and m_ModeItem stay
        // null until this has run.
        m_ShowRewardItem = m_PrefabShowReward.CreateItemPrefab<GlobUI_GoodsItem>();
        m_ModeItem = m_PrefabModeItem.CreateItemPrefab<MusicChooseUI_ModeItem>();
    }

    public void RefreshLevel(int levelId)
    {
        string strLevel = null;
        // Ids of 0 or below display the unknown tip instead of a number.
        if(levelId > 0)
        {
            strLevel = levelId.ToString();
        }
        else
        {
            strLevel = SystemTips.GetTipsContent("All_Unknow");
        }
        m_LblLevel.text = SystemTips.GetTipsContent("FairyStage_Level", null, strLevel);
    }

    public void RefreshChallengeCount()
    {
        string strChallenge = null;
        // Counts are shown only while the fairy event state is Start.
        if(DanceGroupFairyData.m_FairyState == FairyState.Start)
        {
            strChallenge = SystemTips.GetTipsContent("FairyStage_Challenge", null, DanceGroupFairyData.GetLeftChallege().ToString(), DanceGroupFairyData.GetMaxChallenge().ToString());
        }
        else
        {
            strChallenge = SystemTips.GetTipsContent("All_Unknow");
        }
        m_LblChallenge.text = strChallenge;
    }

    public void RefreshScore()
    {
        float fPercent = 0.0f;
        string strPercent = null;
        string strName = null;
        // No level, or an event not in Start, shows unknown text and an empty bar.
        if(m_ShowingId == 0 || DanceGroupFairyData.m_FairyState != FairyState.Start)
        {
            strPercent = SystemTips.GetTipsContent("All_Unknow");
            strName = SystemTips.GetTipsContent("All_Unknow");
            strPercent = SystemTips.GetTipsContent("All_Unknow");
        }
        else if(m_ShowingId == DanceGroupFairyData.m_nCurLevelId)
        {
            // For the current level, 450 of 600 gives a 0.75 bar, "75.00" and "450/600". A total
            // of 0 leaves the bar at 0.
            uint nAccmulateScore = DanceGroupFairyData.m_nCurLevelScore;
            uint nTotalScore = DanceGroupFairyData.m_nCurLevelMaxScore;
            if(nTotalScore > 0)
            {
                fPercent = 1.0f * nAccmulateScore / nTotalScore;
            }
            strPercent = (fPercent * 100).ToString("F2");
            strName = nAccmulateScore + "/" + nTotalScore;
        }
        else
        {
            fPercent = 0.0f;
            // Other levels show an empty bar. The rate reads "0.00" for ids above the current
            // level and "100.00" for ids below it.
            strPercent = ((m_ShowingId > DanceGroupFairyData.m_nCurLevelId) ? 0 : 100).ToString("F2");
            strName = SystemTips.GetTipsContent("All_Unknow");
        }
        m_SliderCurScore.sliderValue = fPercent;
        m_LblCurRate.text = SystemTips.GetTipsContent("FairyStage_Progress", null, strPercent);
        m_LblCurScore.text = strName;
    }

    private void ShowSong()
    {
        if(m_ShowingId != 0 && DanceGroupFairyData.m_FairyState == FairyState.Start)
        {
            // The song mode is cast to byte for the model lookup. The atlas broadcast is sent only
            // when a model is found.
            CModelInfo modelInfo = ModelDataMgr.GetModelByID((byte)DanceGroupFairyData.m_CurSongMode);
            if(modelInfo != null)
            {
                m_ModeItem.InitMode(modelInfo);
                m_LblModeName.text = modelInfo.m_strModelName;
                Messenger<bool>.Broadcast("UI_MusicChoose_LoadModeAtlas", true);
            }
            CMusicInfo musicInfo = CMusicInfoManager.MusicDataMgr.GetMusicByID(DanceGroupFairyData.m_CurSongId);
            if(musicInfo != null)
            {
                m_SongItem.ShowSongItem(musicInfo.m_strMusicName, musicInfo.m_strIcon);
            }
        }
        else
        {
            // Placeholder path: unknown name, default mode and the song item's default icon.
            string strName = SystemTips.GetTipsContent("All_Unknow");
            m_LblModeName.text = strName;
            m_ModeItem.ShowDefaultMode();
            m_SongItem.ShowSongItem(strName, null);
        }
    }

    /// <summary>
    /// Fills the join reward list in a fixed order: items, then bind money, then money. nIndex
    /// counts the filled slots, and when none is filled a single placeholder slot with the unknown
    /// tip is shown. The featured item shows the given reward or the placeholder.
    /// </summary>
    private void ShowRewards(RewardItemAndMoney joinReward, RewardItemElem showReward)
    {
        string strName = SystemTips.GetTipsContent("All_Unknow");
        const byte NULLVALUE = 0;
        RewardItemElem elem = null;
        GlobUI_GoodsItem item = null;
        byte nIndex = NULLVALUE;
        m_PanelReward.gameObject.SetActive(true);
        // The cache is built on first use and reset on every call before new slots are occupied.
        if(m_JoinRewardCache == null)
        {
            m_JoinRewardCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_GoRewardItem, m_GridJoinReward, m_RewardOffset, m_PanelReward);
        }
        m_JoinRewardCache.ResetCache();

        if(joinReward != null)
        {
            System.Collections.Generic.List<RewardItemElem> list = joinReward.m_ListRewardItems;
            if(list != null && list.Count > 0)
            {
                for(byte i = 0; i < list.Count; i++)
                {
                    elem = list[i];
                    if(elem != null)
                    {
                        item = m_JoinRewardCache.OccupyItem();
                        // OccupyItem can return null. Such entries are skipped and not counted in
                        // nIndex.
                        if(item != null)
                        {
                            item.InitGlobItem(elem.m_nItemID, elem.m_nCount, elem.m_nMatune);
                            nIndex++;
                        }
                    }
                }
            }
            if(joinReward.m_nBindMoney > 0)
            {
                item = m_JoinRewardCache.OccupyItem();
                if(item != null)
                {
                    item.InitMbindcoin(joinReward.m_nBindMoney);
                    nIndex++;
                }
            }
            if(joinReward.m_nMoney > 0)
            {
                item = m_JoinRewardCache.OccupyItem();
                if(item != null)
                {
                    item.InitMoney(joinReward.m_nMoney);
                    nIndex++;
                }
            }
        }
        // nIndex stays 0 when joinReward is null or contributes nothing.
        if(nIndex < 1)
        {
            item = m_JoinRewardCache.OccupyItem();
            if(item != null)
            {
                item.ShowDefaultItem(strName, strName);
            }
        }
        if(m_ShowRewardItem != null)
        {
            if(showReward != null)
            {
                m_ShowRewardItem.InitGlobItem(showReward.m_nItemID, showReward.m_nCount, showReward.m_nMatune);
            }
            else
            {
                m_ShowRewardItem.ShowDefaultItem(strName, strName);
            }
        }
        else
        {
            Debug.LogError("DanceGroupFairyStage.ShowRewards m_ShowRewardItem can not be null");
        }
    }

    #endregion

    #region GameCallback
    private void OnClickClose()
    {
        // Hiding the object runs OnDisable, which releases the song icon and sends the false atlas
        // broadcast.
        gameObject.SetActive(false);
    }

    #endregion
}
