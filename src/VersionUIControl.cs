/*
 * Shows a fading version and credits panel. InitVersionUIControl fills the labels from SystemTips,
 * PlayTween shows the content and replays the alpha tween from its start, and OnTweenEnd hides it
 * again. IsPlaying is true between PlayTween and OnTweenEnd, so callers can wait for the fade to
 * finish.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using UnityEngine;

public class VersionUIControl : MonoBehaviour
{
    [SerializeField]
    private GameObject m_content;
    [SerializeField]
    private TweenAlpha m_tweenAlpha;

    [SerializeField]
    private UILabel m_WordTitle;
    [SerializeField]
    private UILabel m_WordData1;
    [SerializeField]
    private UILabel m_WordData2;
    [SerializeField]
    private UILabel m_WordData3;
    [SerializeField]
    private UILabel m_WordData4;
    [SerializeField]
    private UILabel m_GameName;
    [SerializeField]
    private UILabel m_GameMaker;
    [SerializeField]
    private UILabel m_PublishBy;
    [SerializeField]
    private UILabel m_VersionID;
    [SerializeField]
    private UILabel m_PublishID;

    private bool m_isPlaying = false;

    public bool IsPlaying
    {
        get
        {
            return m_isPlaying;
        }
    }
    void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }

    public void InitVersionUIControl()
    {
        // Each label reads the tip whose key matches its field name; all ten labels are used
        // without a null check, so each must be assigned.
        m_WordTitle.text = SystemTips.GetTipsContent("WordTitle");
        m_WordData1.text = SystemTips.GetTipsContent("WordData1");
        m_WordData2.text = SystemTips.GetTipsContent("WordData2");
        m_WordData3.text = SystemTips.GetTipsContent("WordData3");
        m_WordData4.text = SystemTips.GetTipsContent("WordData4");
        m_GameName.text = SystemTips.GetTipsContent("GameName");
        m_GameMaker.text = SystemTips.GetTipsContent("GameMaker");
        m_PublishBy.text = SystemTips.GetTipsContent("PublishBy");
        m_VersionID.text = SystemTips.GetTipsContent("VersionID");
        m_PublishID.text = SystemTips.GetTipsContent("PublishID");
    }

    public void PlayTween()
    {
        m_isPlaying = true;
        m_content.SetActive(true);
        // Reset rewinds the tween so every PlayTween fades from the start value rather than from
        // where the last run stopped.
        m_tweenAlpha.Reset();
        m_tweenAlpha.Play(true);
    }

    void OnTweenEnd()
    {
        m_isPlaying = false;
        m_content.SetActive(false);
    }
}
