/*
 * Displays the mode, scene and song names; a song name wider than the clip panel scrolls leftward
 * in a loop driven by Update.
 */
using UnityEngine;
using PrideLor.Client.Data;
using PrideLor.Client.Common;

public class MusicChooseUI_Briefing : MonoBehaviour
{
    [SerializeField]
    private UILabel m_ModeName;

    [SerializeField]
    private UILabel m_SceneName;

    [SerializeField]
    private UILabel m_SongName;

    [SerializeField]
    private float m_MoveSpeed = 0.0002f;

    [SerializeField]
    private UIPanel m_CullingPanel;

    private bool m_IsMoveSongName = false;

    private float m_StrTime;

    [SerializeField]
    private Vector3 m_VecStatic = new Vector3(-5f, 0f, -5f);

    [SerializeField]
    private Vector3 m_VecDynamic = new Vector3(-85f, 0f, -5f);

    private int m_SongNameWidth;

    private float m_SpaceLine = 50f;

    private Vector3 mTempPos = Vector3.zero;

    public void UpdateMode(string mode)
    {
        m_ModeName.text = mode;
    }

    public void UpdateScene(string scene)
    {
        m_SceneName.text = scene;
    }

    public void UpdateSong(string song)
    {
        if (m_SongName == null || m_CullingPanel == null)
        {
            return;
        }

        m_SongName.text = song;

        // The width is the font's printed width scaled by the label's X scale and rounded up.
        m_SongNameWidth = Mathf.CeilToInt(GlobalValue.s_UIFont.CalculatePrintedSize(m_SongName.text, false, UIFont.SymbolStyle.None).x * m_SongName.cachedTransform.localScale.x);

        m_SongName.lineWidth = m_SongNameWidth + 20;
        // clipRange.z is the panel's clip width; only a name that overflows it scrolls, starting
        // from the dynamic position with the timer reset.
        if (m_SongNameWidth > m_CullingPanel.clipRange.z)
        {
            m_IsMoveSongName = true;
            m_SongName.pivot = UIWidget.Pivot.Left;
            m_SongName.cachedTransform.localPosition = m_VecDynamic;
            m_StrTime = Time.time;
        }
        else
        {
            m_IsMoveSongName = false;
            m_SongName.pivot = UIWidget.Pivot.Center;
            m_SongName.cachedTransform.localPosition = m_VecStatic;
        }
    }

    void AnimMoveSongName()
    {
        // Each frame lerps from the current X toward the dynamic X minus line width and spacing,
        // with a factor that grows with elapsed time: with dynamic X -85 and line width 320 the
        // target is -85 - 320 - 50 = -455.
        mTempPos.x = Mathf.Lerp(m_SongName.cachedTransform.localPosition.x, m_VecDynamic.x - m_SongName.lineWidth - m_SpaceLine, (Time.time - m_StrTime) * m_MoveSpeed);
        mTempPos.y = 0f;
        mTempPos.z = -5f;
        m_SongName.cachedTransform.localPosition = mTempPos;
        // Once the name has moved its width past the dynamic X (say width 300, so X at or below
        // -385), it jumps to the dynamic position shifted right by the clip width and the timer
        // restarts.
        if (m_SongName.cachedTransform.localPosition.x <= m_VecDynamic.x - m_SongNameWidth)
        {
            mTempPos.x = m_CullingPanel.clipRange.z;
            mTempPos.y = 0f;
            mTempPos.z = 0f;
            m_SongName.cachedTransform.localPosition = m_VecDynamic + mTempPos;
            m_StrTime = Time.time;
        }
    }

    void Update()
    {
        if (m_IsMoveSongName)
        {
            AnimMoveSongName();
        }
    }

}
