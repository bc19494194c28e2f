/*
 * A draggable list entry for one time egg. It shows the icon of the egg's amusement scene and a
 * countdown, and clicking it asks the server to create an amusement room in that scene. Init swaps
 * in a new egg: it releases any previously loaded icon, starts an async icon load and subscribes
 * RefreshTime to the egg's OnFinish event. OnDisable and OnDestroy undo both steps.
 */
using PrideLor.Client.Data.Amusement;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Network.TimeEgg;
using PrideLor.Client.Loader;

public class TimeEggUI_EggItem : DragpanelItem
{
    [UnityEngine.SerializeField]
    private UIDragPanelContents m_PanelContent;
    [UnityEngine.SerializeField]
    private UITexture m_SpriteScene;
    [UnityEngine.SerializeField]
    private UnityEngine.Texture2D m_DefaultTexture;
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_LoadingTexture;
    [UnityEngine.SerializeField]
    private UILabel m_LabelTime;

    private AmusementSceneData m_AmusementSceneData;
    private TimeEggInfo m_EggInfo;

    /// <summary>
    /// Holds the key of the loaded icon so each release matches its load. Empty means no icon is
    /// held, and ReleaseTex checks this, so a second cleanup (OnDisable then OnDestroy) releases
    /// nothing.
    /// </summary>
    private string m_IconName = string.Empty;

    public override UIDragPanelContents DragPanelContents
    {
        get { return m_PanelContent; }
    }

    /// <summary>
    /// 激活加载中贴图
    /// </summary>
    /// <param name="isEnable"></param>
    private void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    public void Init(TimeEggInfo info)
    {
        if (info == null)
        {
            // A null egg leaves the item as it was, including its old subscription.
            return;
        }
        RemoveEvent();
        m_EggInfo = info;
        // Without scene data no icon is loaded, but the time label is still refreshed and the
        // event is still subscribed.
        m_AmusementSceneData = AmusementMgr.GetNoCrossLineAmusementSceneByID(info.m_AmusementSceneID);
        if (m_AmusementSceneData != null)
        {
            // The default texture is shown and the old icon released before the new one is
            // requested.
            ReleaseTex();
            m_IconName = m_AmusementSceneData.m_IconName;
            EnableLoadingTexture(true);
            IconLoader.LoadTextureAsync(m_IconName, LoadTextureFinish);
        }
        RefreshTime(info.m_EndTime);
        AddEvent();
    }

    private void ReleaseTex()
    {
        m_SpriteScene.mainTexture = m_DefaultTexture;
        if (!string.IsNullOrEmpty(m_IconName))
        {
            IconLoader.ReleaseTexture(m_IconName, LoadTextureFinish);
            m_IconName = string.Empty;
        }
    }

    /// <summary>
    /// 图片下载回调
    /// </summary>
    /// <param name="strKey"></param>
    private void LoadTextureFinish(string strKey)
    {
        UnityEngine.Texture tx = IconLoader.GetTexture(strKey);
        if (tx != null)
        {
            m_SpriteScene.mainTexture = tx;
        }
        else
        {
            m_SpriteScene.mainTexture = m_DefaultTexture;
        }
        EnableLoadingTexture(false);
    }

    private void RefreshTime(float time)
    {
        if (time > 0)
        {
            // A positive time shows the countdown; zero or less shows the open-egg text.
            m_LabelTime.text = GetCdTime(time);
        }
        else
        {
            m_LabelTime.text = SystemTips.GetTipsContent("TimeEgg_OpenEgg");
        }
    }

    private string GetCdTime(float times)
    {
        string retval = string.Empty;
        if (times > 0)
        {
            GameTime gt = new GameTime(times);
            if (gt.Hour > 0 || gt.Day > 0)
            {
                // Same layout as the room panel: Day 1, Hour 2, Minute 3, Second 4 gives
                // "26:03:04"; under an hour the text is minutes and seconds only.
                retval = (gt.Hour + gt.Day * 24).ToString("D2") + ":" + gt.Minute.ToString("D2") + ":" + gt.Second.ToString("D2");
            }
            else
            {
                retval = gt.Minute.ToString("D2") + ":" + gt.Second.ToString("D2");
            }
        }
        return retval;
    }

    private void OnClick()
    {
        // Nothing is sent when the egg's scene was not found; otherwise the request uses title 1,
        // the default room name and no password.
        if (m_AmusementSceneData != null)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_RequestCreateAmusementRoom()
            {
                m_SceneID = (byte)m_AmusementSceneData.m_SceneID,
                m_TitleID = 1,//固定场景
                m_RoomName = SystemTips.GetTipsContent("CreateRoom_DefaultName"),//固定房间名
                m_Password = string.Empty,
            });
        }
    }

    void OnDestroy()
    {
        // Same cleanup as OnDisable; because m_IconName and m_EggInfo are already cleared by then,
        // a second run releases and unsubscribes nothing.
        ReleaseTex();
        RemoveEvent();
        m_EggInfo = null;
        m_AmusementSceneData = null;
    }

    void OnDisable()
    {
        ReleaseTex();
        RemoveEvent();
        m_EggInfo = null;
        m_AmusementSceneData = null;
    }

    #region Event

    private void AddEvent()
    {
        if (m_EggInfo != null)
        {
            m_EggInfo.OnFinish += RefreshTime;
        }
    }

    private void RemoveEvent()
    {
        if (m_EggInfo != null)
        {
            m_EggInfo.OnFinish -= RefreshTime;
        }
    }

    #endregion Event
}
