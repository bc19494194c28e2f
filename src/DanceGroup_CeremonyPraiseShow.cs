/*
 * Plays a praise showcase: StartPraiseShow fades in the name and filtered introduction with
 * TweenAlpha. When the fade ends the tween calls ShowPlayer by name, which creates the player's
 * ceremony camera inside the rectangle between two marker transforms and starts a 10-second timer
 * in Update. When the timer runs out FinishPraiseShow removes the camera and fades out, and
 * FinishShow then sends "GetRookieIndex" to the current scene.
 */
using UnityEngine;

using PrideLor.Client.Data.Chat;
using PrideLor.Client.Common;

public class DanceGroup_CeremonyPraiseShow : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LabelName = null;

    [SerializeField]
    private UILabel m_LabelIntruductio = null;

    [SerializeField]
    private TweenAlpha m_TweenAlpha = null;

    [SerializeField]
    private UIPanel m_Panel = null;

	[SerializeField]
	private Camera m_Camera = null;
	
	[SerializeField]
	private Transform m_TransShowRectTL = null;
	
	[SerializeField]
	private Transform m_TransShowRectBR = null;
	
    private PlayerBase m_ShowPlayer = null;

    private bool m_bIsShow = false;

    private float m_nShowTime = 0;

    public void StartPraiseShow(string roleName, string introduction, PlayerBase player)
    {
        // Removes the camera of any player still on show before a new one replaces it.
        if (m_ShowPlayer != null)
        {
            m_ShowPlayer.DestroyCeremonyRoleCamera();
            m_ShowPlayer = null;
        }

        if (player != null)
        {
            m_ShowPlayer = player;

            m_LabelName.text = roleName;
            m_LabelIntruductio.text = CChatDenyMgr.FilterChatDeny(introduction);

            m_TweenAlpha.Reset();
            m_TweenAlpha.from = 0.0f;
            m_TweenAlpha.to = 1.0f;
            m_TweenAlpha.eventReceiver = gameObject;
            // The callback is looked up by method name, so renaming ShowPlayer or FinishShow
            // breaks this step.
            m_TweenAlpha.callWhenFinished = "ShowPlayer";
            m_TweenAlpha.Play(true);
        }        
    }

    public void FinishPraiseShow()
    {
        if (m_ShowPlayer != null)
        {
            m_ShowPlayer.DestroyCeremonyRoleCamera();
            m_ShowPlayer = null;
        }
        m_TweenAlpha.Reset();
        m_TweenAlpha.from = 1.0f;
        m_TweenAlpha.to = 0.0f;
        m_TweenAlpha.eventReceiver = gameObject;
        m_TweenAlpha.callWhenFinished = "FinishShow";
        m_TweenAlpha.Play(true);
    }

    public void HidePraiseShow()
    {
        // Hides the panel at once without a tween, leaving the timer and camera as they are.
        m_Panel.alpha = 0;
    }

    void Update()
    {
        if (m_bIsShow)
        {
            m_nShowTime += Time.deltaTime;
            // Ends the show once more than 10 seconds have passed since ShowPlayer.
            if (m_nShowTime > 10)
            {
                m_bIsShow = false;
                m_nShowTime = 0;
                FinishPraiseShow();
            }
        }
    }

    private void ShowPlayer()
    {
        if (m_ShowPlayer != null)
        {
			m_ShowPlayer.CreateCeremonyRoleCamera(m_TransShowRectTL.position, m_TransShowRectBR.position, m_Camera, new CameraLevel(CameraLevel.UIPlayer));
        }
        // Reverses the tween range after the phase; both StartPraiseShow and FinishPraiseShow set
        // it again before playing.
        m_TweenAlpha.from = 1.0f;
        m_TweenAlpha.to = 0.0f;
        m_bIsShow = true;
        m_nShowTime = 0;
    }

    private void FinishShow()
    {
        if (CSceneBehaviour.Current != null)
		{
			CSceneBehaviour.Current.SendMessage("GetRookieIndex", SendMessageOptions.DontRequireReceiver);
		}
        m_TweenAlpha.from = 0.0f;
        m_TweenAlpha.to = 1.0f;
    }
}
