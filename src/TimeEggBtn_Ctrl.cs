/*
 * Drives a time-limited egg button placed in a room or on the world channel. Init picks the egg:
 * the current scene's egg in a room, the first listed egg on the world channel, and none in any
 * other location. InitEggInfo shows the countdown or the ready-to-open prompt, sets the swing
 * animation and subscribes RefreshTime to the egg's OnFinish. When RefreshTime gets a time of zero
 * or less, it unsubscribes and runs InitEggInfo again. OnEnable and OnDisable add and remove the
 * same subscription.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;

using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.TimeEgg;
using PrideLor.Client.Network.TimeEgg;

using UnityEngine;

/// <summary>
/// 限时彩蛋按钮(寝室，生活室，世界频道)由TimeEggData统一管理
/// </summary>
public class TimeEggBtn_Ctrl : MonoBehaviour
{
    [SerializeField]
    private TimeEggData.TimeEggLocation m_UIType;
    [SerializeField]
    private UILabel m_LabelTime;
    [SerializeField]
    private SwingAnimation_Control m_TimeEggAnimation;

    private TimeEggInfo m_EggInfo;
    /// <summary>
    /// Despite the name, true stops the swing animation, and false makes the egg swing; it is false
    /// only when the egg's end time is zero or less.
    /// </summary>
    private bool m_HasTimeEggOpened = false;
   
    public void Init()
    {
        m_EggInfo = null; 
        if (m_UIType == TimeEggData.TimeEggLocation.Room)
        {
          m_EggInfo= TimeEggData.GetTimeEggByID(AmusementData.m_SceneId);         
        }
        else if (m_UIType == TimeEggData.TimeEggLocation.World)
        {
          var temp= TimeEggData.GetTimeEggList();
          if (temp.Count > 0)
          {
              m_EggInfo = temp[0];
          }
        }  
        InitEggInfo(m_EggInfo);
    }
    public void InitEggInfo(TimeEggInfo eggInfo)
    {
        m_EggInfo = eggInfo;
        m_HasTimeEggOpened = true;
        if (m_EggInfo != null)
        {
            if (m_EggInfo.m_EndTime > 0)
            {
                RefreshTime(m_EggInfo.m_EndTime);
            }
            else
            {     
                m_LabelTime.text = SystemTips.GetTipsContent("TimeEgg_OpenEgg");
                // When the egg has run out, TIMEEGG_TIMEOVER is broadcast. The broadcast is
                // allowed to have no listeners.
                Messenger.Broadcast("TIMEEGG_TIMEOVER", MessengerMode.DONT_REQUIRE_LISTENER);
                m_HasTimeEggOpened = false;
            }
        }
        else
        {
            m_LabelTime.text = SystemTips.GetTipsContent("TimeEgg_NoEgg");
        }
        ChangeTimeEggAni();
        // Subscribes to the egg now on screen; the same handler is removed in RemoveEvent.
        AddEvent();
    }
    public void ChangeTimeEggAni()
    {
        if (m_HasTimeEggOpened)
        {
            m_TimeEggAnimation.StopSwingAni();
        }
        else
        {
            m_TimeEggAnimation.PlaySwingAni();
        }
    }
    /// <summary>
    /// 点击图标进入详细界面
    /// </summary>
    private void OnClickBtnTimeEgg()
    {      
        // On a New package type, the full package must be downloaded first. A yes/no box is shown
        // and only a yes answer starts the download; otherwise the detail window opens for this
        // button's location.
        if (CommonValue.s_PackageType == Package_Type.New)
        {
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownWholeTips", new string[]{ string.Empty, CommonValue.PackageSize }), () =>
            {
                PAutoUpdateLogic.DownloadPackage();
            }, null);
        }
        else
        {
            UIMgr.ShowUISync(UIFlag.ui_timeeggstate, m_UIType);
        }
    }
    /// <summary>
    /// 刷新时间的回调
    /// </summary>
    private void RefreshTime(float time)
    {
        if (time > 0)
        {
            m_LabelTime.text = GetCdTime(time);
        }
        else
        {
            // Unsubscribing first keeps InitEggInfo's AddEvent from adding a second copy of this
            // handler.
            RemoveEvent();
            // Runs InitEggInfo again, which reads m_EndTime. If that is still positive the
            // countdown goes on; otherwise the open prompt is shown.
            InitEggInfo(m_EggInfo);
        }
    }

    private string GetCdTime(float times)
    {
        string dateStr = string.Empty;
        if (times > 0)
        {
            GameTime gametime = new GameTime(times);
            // Days are turned into hours, so 1 day, 2 hours, 3 minutes, 4 seconds shows 26:03:04,
            // while under an hour shows only minutes and seconds, such as 03:04. Zero or less
            // gives an empty string.
            if (gametime.Hour > 0 || gametime.Day > 0)
            {
                dateStr = (gametime.Hour + gametime.Day * 24).ToString("D2") + ":" + gametime.Minute.ToString("D2") + ":" + gametime.Second.ToString("D2");                
            }
            else
            {
                dateStr = gametime.Minute.ToString("D2") + ":" + gametime.Second.ToString("D2");
            }
            
        }
        return dateStr;
    }
  
    void OnDestroy()
    {
        RemoveEvent();
        m_EggInfo = null;
    }
   
    void OnEnable()
    {
        AddEvent();
    }

    void OnDisable()
    {
        RemoveEvent();
    }

    void AddEvent()
    {
        if (m_EggInfo!=null)
        {
             
            // RefreshTime is called with the time the egg passes in OnFinish.
            m_EggInfo.OnFinish += RefreshTime;           
        }
    }
    void RemoveEvent()
    {
        if (m_EggInfo != null)
        {
           
            m_EggInfo.OnFinish -= RefreshTime;          
        }

    }
}
