/*
 * Shows one song entry in the song chooser's draggable grid and keeps it in step with the entry it
 * is given. OnCellCreate receives the control, the panel and a root transform as attach data and
 * wires the cell to them. OnCellShow redraws the cell only when handed a different MusicShowInfo,
 * then sets the check state from the control's pending song. UpdateSongItem fills labels, level
 * and star badges, BPM colours, and board and download markers. It also starts an async icon load
 * that LoadTextureFinish completes, which ReleaseTexture undoes. While enabled, the cell listens
 * for a guide message and points a guide arrow at itself when it holds the guide song.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Loader;
using PrideLor.Client.Network.Music;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Guide;

public class MusicChooseUI_SongItem : MonoBehaviour
{
    [SerializeField]
    private ControlParticleShow m_ItemShow = null;

    [SerializeField]
    private UITexture m_MusicIcon = null;
    [SerializeField]
    private GameObject m_LoadingTexture = null;
    [SerializeField]
    private UISprite m_MusicState = null;
    [SerializeField]
    private UILabel m_MusicName = null;

    [SerializeField]
    private GameObject m_LevelEasy = null;
    [SerializeField]
    private GameObject m_LevelNormal = null;
    [SerializeField]
    private GameObject m_LevelHard = null;

    [SerializeField]
    private UILabel m_MusicBPM = null;

    [SerializeField]
    private GameObject m_GoBpmInfoEasy = null;
    [SerializeField]
    private GameObject m_GoBpmInfoNormal = null;
    [SerializeField]
    private GameObject m_GoBpmInfoHard = null;

    [SerializeField]
    private GameObject m_GoNoBpmEasy = null;
    [SerializeField]
    private GameObject m_GoNoBpmNormal = null;
    [SerializeField]
    private GameObject m_GoNoBpmHard = null;

    [SerializeField]
    private GameObject m_GoStarInfoEasy = null;
    [SerializeField]
    private GameObject m_GoStarInfoNormal = null;
    [SerializeField]
    private GameObject m_GoStarInfoHard = null;

    [SerializeField]
    private GameObject m_GoNoStarEasy = null;
    [SerializeField]
    private GameObject m_GoNoStarNormal = null;
    [SerializeField]
    private GameObject m_GoNoStarHard = null;

    [SerializeField]
    private UILabel m_MusicStarEasy = null;
    [SerializeField]
    private UILabel m_MusicStarNormal = null;
    [SerializeField]
    private UILabel m_MusicStarHard = null;

    [SerializeField]
    private UICheckboxExtern m_MusicCheck = null;
    [SerializeField]
    private UIButtonMessage m_MusicButton = null;
    [SerializeField]
    private UIDragPanelContents m_DragContent = null;
    [SerializeField]
    private Texture2D m_DefaultTexture = null;

    [SerializeField]
    private UISprite m_NeedDownLoadIcon = null;
    [SerializeField]
    private GameObject m_NoneRes = null;

    //新手引导指示所用
    [SerializeField]
    private Transform m_NewGuideShowDock = null;
    [SerializeField]
    private Transform m_NewGuideShowTL = null;
    [SerializeField]
    private Transform m_NewGuideShowBR = null;

    /// <summary>
    /// Taken from attach data in OnCellCreate. OnCellShow and ShowNewGuideArrow use it, so they
    /// need OnCellCreate to have run first.
    /// </summary>
    private MusicChooseUI_Control m_Control = null;

    private int mID = 0; //歌曲编号
    private int mBPM = 0; //节拍数
    private string mSong = ""; //歌曲名
    private string mSinger = ""; //歌手
    /// <summary>
    /// Held as mm:ss text built by UpdateSongItem.
    /// </summary>
    private string mDuration = ""; //时长
    private SongLevel mLevel; //难度等级
    private SongStar mStar = SongStar.None;

    /// <summary>
    /// Entry the cell currently shows, or null after ReleaseTexture. OnCellShow compares it by
    /// reference to skip redrawing, and ReleaseTexture uses its icon key.
    /// </summary>
    private MusicShowInfo m_musicInfo = null;

    /// <summary>
    /// Grid transform from attach data. It is set as the checkbox's radio root, so all cells of one
    /// grid form one group.
    /// </summary>
    private Transform m_SongItemRoot = null;

    public int ID
    {
        get { return mID; }
    }

    public string Song
    {
        get { return mSong; }
    }

    public string Singer
    {
        get { return mSinger; }
    }

    public string Duration
    {
        get { return mDuration; }
    }

    public int BPM
    {
        get { return mBPM; }
    }

    public SongLevel Level
    {
        get { return mLevel; }
    }

    public SongStar Star
    {
        get { return mStar; }
    }

    private void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    /// <summary>
    /// Callback for the async icon load. A key with no texture falls back to the default icon and
    /// is logged. Either way, the loading object is hidden.
    /// </summary>
    private void LoadTextureFinish(string strKey)
    {
        Texture texture = IconLoader.GetTexture(strKey);
        if (texture != null)
        {
            m_MusicIcon.mainTexture = texture;
            // The scale comes from CommonFunc.GetTextureScale for the loaded texture, so the
            // icon's size follows the image.
            m_MusicIcon.transform.localScale = CommonFunc.GetTextureScale(texture);
        }
        else
        {
            SetToDefaultSongIcon();
            Debug.Log("MusicChooseUI_SongItem LoadTextureFinish: " + strKey + " not exist");
        }
        EnableLoadingTexture(false);

    }

    /// <summary>
    /// Whether the song's music resource needs a download, as checked in UpdateSongItem; it drives
    /// the download icon.
    /// </summary>
    private bool m_isMusicNeedUpdate = false;
    /// <summary>
    /// Redraws the cell for a new entry. The previous entry's icon is released and the default icon
    /// is shown before the new load starts.
    /// </summary>
    public void UpdateSongItem(MusicShowInfo info)
    {
        mSong = info.musicName;
        mID = info.musicID;
        mBPM = info.musicBpm;
        mSinger = info.musicSinger;
        mLevel = info.musicLevel;
        mStar = info.musicStar;

        ReleaseTexture();

        //格式化一下歌曲的时长
        int minute = info.musicDuration / 60;
        int second = info.musicDuration % 60;
        mDuration = String.Format("{0:D2}:{1:D2}", minute, second);

        m_MusicName.text = info.musicName;

        // Each level branch shows its own level badge and fills its own star and BPM groups. The
        // three branches differ only in the objects they use and the BPM colours.
        if (info.musicLevel == SongLevel.Easy)
        {
            m_LevelEasy.SetActive(true);
            m_LevelNormal.SetActive(false);
            m_LevelHard.SetActive(false);

            if (info.musicStar == SongStar.None)
            {
                m_GoNoStarEasy.SetActive(true);
                m_GoStarInfoEasy.SetActive(false);
            }
            else
            {
                m_GoNoStarEasy.SetActive(false);
                m_GoStarInfoEasy.SetActive(true);
                // The star label shows the SongStar value as a number; SongStar.None shows the
                // no-star object instead.
                m_MusicStarEasy.text = ((byte)info.musicStar).ToString();
            }
            // A BPM of 0 or less shows the no-BPM object and blanks the BPM label shared by all
            // levels.
            if (info.musicBpm >0)
            {
                m_GoNoBpmEasy.SetActive(false);
                m_GoBpmInfoEasy.SetActive(true);
                m_MusicBPM.text = info.musicBpm.ToString();
                //图片上的颜色
                m_MusicBPM.effectColor = new Color(183f / 255f, 245f / 255, 117f / 255f);
                //字体颜色
                m_MusicBPM.color = new Color(42f / 255f, 74f / 255f, 3f / 255f);
            }
            else
            {
                m_GoNoBpmEasy.SetActive(true);
                m_GoBpmInfoEasy.SetActive(false);
                m_MusicBPM.text = "";
            }
        }
        else if (info.musicLevel == SongLevel.Normal)
        {
            m_LevelEasy.SetActive(false);
            m_LevelNormal.SetActive(true);
            m_LevelHard.SetActive(false);

            if (info.musicStar == SongStar.None)
            {
                m_GoNoStarNormal.SetActive(true);
                m_GoStarInfoNormal.SetActive(false);
            }
            else
            {
                m_GoNoStarNormal.SetActive(false);
                m_GoStarInfoNormal.SetActive(true);
                m_MusicStarNormal.text = ((byte)info.musicStar).ToString();
            }
            if (info.musicBpm >0)
            {
                m_GoNoBpmNormal.SetActive(false);
                m_GoBpmInfoNormal.SetActive(true);
                m_MusicBPM.text = info.musicBpm.ToString();
                //图片上的颜色
                m_MusicBPM.effectColor = new Color(167f / 255f, 193f / 255, 1f);
                //字体颜色
                m_MusicBPM.color = new Color(0f / 255f, 31f / 255, 53f / 255f);
            }
            else
            {
                m_GoNoBpmNormal.SetActive(true);
                m_GoBpmInfoNormal.SetActive(false);
                m_MusicBPM.text = "";
            }
        }
        else if (info.musicLevel == SongLevel.Hard)
        {
            m_LevelEasy.SetActive(false);
            m_LevelNormal.SetActive(false);
            m_LevelHard.SetActive(true);

            if (info.musicStar == SongStar.None)
            {
                m_GoNoStarHard.SetActive(true);
                m_GoStarInfoHard.SetActive(false);
            }
            else
            {
                m_GoNoStarHard.SetActive(false);
                m_GoStarInfoHard.SetActive(true);
                m_MusicStarHard.text = ((byte)info.musicStar).ToString();
            }
            if (info.musicBpm > 0)
            {
                m_GoNoBpmHard.SetActive(false);
                m_GoBpmInfoHard.SetActive(true);
                m_MusicBPM.text = info.musicBpm.ToString();
                //图片上的颜色
                m_MusicBPM.effectColor = new Color(1f, 188f / 255f, 209f / 255f);
                //字体颜色
                m_MusicBPM.color = new Color(74f / 255f, 3f / 255f, 3f / 255f);
            }
            else
            {
                m_GoNoBpmHard.SetActive(true);
                m_GoBpmInfoHard.SetActive(false);
                m_MusicBPM.text = "";
            }
        }

        // When the load ends, the loader calls LoadTextureFinish with the icon key, which hides
        // the loading object again.
        EnableLoadingTexture(true);
        IconLoader.LoadTextureAsync(info.musicIcon, LoadTextureFinish);

        // Stored after the load request, so a ReleaseTexture from here on releases this icon.
        m_musicInfo = info;

        CMusicInfo mCMusicInfo = CMusicInfoManager.MusicDataMgr.GetMusicByID((ushort)info.musicID);
        // m_NoneRes is shown when this becomes true. That happens only for a real song (ID above
        // 0) that isn't flagged new while the package type is New.
        bool hideNoneRes = false;
        if (mCMusicInfo != null && info.musicID > 0)
        {
            if (CommonValue.s_PackageType == Package_Type.New && !mCMusicInfo.m_bIsNew)
            {
                hideNoneRes = true;
            }
        }
        m_NoneRes.SetActive(hideNoneRes);

        CMusicBoard mCMusicBoard = CMusicInfoManager.MusicDataMgr.GetMusicBoard((ushort)info.musicID);
        // A New board shows the new sprite and a Hot board the hot sprite; with no board record,
        // the state sprite is hidden.
        if (mCMusicBoard != null)//有标识
        {
            if (mCMusicBoard.Board == SongBoard.New)
            {
                m_MusicState.gameObject.SetActive(true);
                m_MusicState.spriteName = "new";
            }
            else if (mCMusicBoard.Board == SongBoard.Hot)
            {
                m_MusicState.gameObject.SetActive(true);
                m_MusicState.spriteName = "hot";
            }
        }
        else
        {
            m_MusicState.gameObject.SetActive(false);
        }

        // Set again on each update; OnCellShow clears and restores it around an uncheck.
        m_MusicCheck.radioButtonRoot = m_SongItemRoot;

        if (mCMusicInfo != null)
        {
            // Checks the song's music source with the configured audio extension; only a song
            // found in the music table reaches this check.
            m_isMusicNeedUpdate = MusicLoader.CheckResNeedUpdate(mCMusicInfo.m_strMusicSource, CommonValue.AudioExtensionType);
            if (m_NeedDownLoadIcon != null)
            {
                m_NeedDownLoadIcon.gameObject.SetActive(m_isMusicNeedUpdate);
            }
        }
    }

    private void OnEnable()
    {
        // Paired with the removal in OnDisable, so only enabled cells react to the guide message.
        Messenger.AddListener("NewGuide_ShowGuideArrow_OnModeChange", ShowNewGuideArrow);
    }

    private void OnDisable()
    {
        // Releasing on disable also clears m_musicInfo, so the next OnCellShow redraws the cell
        // even for the same entry.
        ReleaseTexture();

        Messenger.RemoveListener("NewGuide_ShowGuideArrow_OnModeChange", ShowNewGuideArrow);
    }

    /// <summary>
    /// The attach data must hold, in order, the control, the draggable panel and the grid's
    /// transform, matching the order MusicChooseUI_SongGrid attaches them.
    /// </summary>
    private void OnCellCreate(List<object> attachData)
    {
        m_Control = (MusicChooseUI_Control)attachData[0];

        // Button messages from the cell go to the control's game object.
        m_MusicButton.target = m_Control.gameObject;

        UIDraggablePanel panel = (UIDraggablePanel)attachData[1];
        // Lets drags that start on the cell scroll the shared panel.
        m_DragContent.draggablePanel = panel;

        m_SongItemRoot = (Transform)attachData[2];

        if (m_ItemShow != null)
        {
            m_ItemShow.SetVipParticle(m_NewGuideShowDock.gameObject);
        }
    }

    private void OnCellAdd()
    {
        GlobalFunc.SetFont(this.gameObject);
    }

    private void OnCellShow(object refreshData)
    {
        MusicShowInfo info = (MusicShowInfo)refreshData;
        if (info != null)
        {
            if (m_musicInfo != info)
            {
                UpdateSongItem(info);
            }

            // The cell is checked when its ID equals the control's pending song, so the random
            // entry with ID 0 is checked when the pending song is 0.
            if (m_Control.mTempSong == info.musicID)
            {
                m_MusicCheck.CheckedInstantly = true;
            }
            else
            {
                // The uncheck is made with the radio root cleared, so it applies to this cell
                // alone without radio-group handling; the root is then put back.
                Transform root = m_MusicCheck.radioButtonRoot;
                m_MusicCheck.radioButtonRoot = null;
                m_MusicCheck.CheckedInstantly = false;
                m_MusicCheck.radioButtonRoot = root;
            }
        }
    }

    private void ReleaseTexture()
    {
        if (m_musicInfo != null)
        {
            SetToDefaultSongIcon();
            IconLoader.ReleaseTexture(m_musicInfo.musicIcon, LoadTextureFinish);
            m_musicInfo = null;
        }
    }

    private void SetToDefaultSongIcon()
    {
        this.m_MusicIcon.mainTexture = m_DefaultTexture;
        this.m_MusicIcon.transform.localScale = CommonFunc.GetTextureScale(m_DefaultTexture);
    }

    /// <summary>
    /// Runs on the guide message. It attaches the left-pointing guide arrow to this cell's dock
    /// only in the tradition or dance guide step, only while the quest state is below 4, and only
    /// when the quest's song is this cell's song. A blocking guide also passes the main camera and
    /// the two corner transforms.
    /// </summary>
    private void ShowNewGuideArrow()
    {
        if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideTradition
            || NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideDance)
        {
            if (NewGuideData.m_GuideQuestState < 4
                && NewGuideData.m_GuideQuestParam == mID
                )
            {
                if (NewGuideData.m_GuideBlocking)
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideShowDock, GuideArrowDir.Left, m_Control.MainCamera, m_NewGuideShowTL, m_NewGuideShowBR);
                }
                else
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideShowDock, GuideArrowDir.Left);
                }
            }
        }
    }
}
