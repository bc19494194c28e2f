/*
 * Shows a wait area while the game awaits replies to a set of network message types, and hides it
 * on the first reply or after a 30 second timeout. MSGWAIT_START registers OnMsgResponse for each
 * listed type and starts the countdown. MSGWAIT_STOP, any reply or the timeout clears every net
 * message processor and hides the area. On timeout a tips box is shown and the stored callback
 * runs once.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;

public class MsgWaitControl : NetMonoBehaviour 
{
	[SerializeField]
	private GameObject m_ShowArea = null;
	
	private Callback mTimeOutCB = null;
	
	private bool m_bAreaShow = false;
	private float m_fCountdown = 0f;

    void Awake()
    {
		DontDestroyOnLoad(gameObject);
		
		Messenger<GameMsgType[], Callback>.AddListener("MSGWAIT_START", StartWaiting);
		Messenger.AddListener("MSGWAIT_STOP", StopWaiting);
		
		m_ShowArea.SetActive(false);
    }
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		Messenger<GameMsgType[], Callback>.RemoveListener("MSGWAIT_START", StartWaiting);
		Messenger.RemoveListener("MSGWAIT_STOP", StopWaiting);
	}
	
    void Update()
    {
		if(m_bAreaShow)
		{
			m_fCountdown += Time.deltaTime;
			// The countdown adds frame time, so the timeout falls on the first frame past 30
			// seconds.
			if(m_fCountdown > 30)
			{
                string tipsContent = SystemTips.GetTipsContent("All_TimeOut");
                GameExitControl.ShowYesBox(tipsContent, null);

                m_bAreaShow = false;
		        m_fCountdown = 0f;

				m_ShowArea.SetActive(false);

                if (mTimeOutCB != null)
                {
                    mTimeOutCB();
                }
                // Cleared after the call so a timeout fires the callback only once.
                mTimeOutCB = null;
			}
		}
    }

	private void StartWaiting(GameMsgType[] arMsgWaiting, Callback cb)
	{
		ToWait(arMsgWaiting);
		// The callback is stored even when the array is null and nothing is shown; NoWait clears
		// it.
		mTimeOutCB = cb;
	}

	private void StopWaiting()
	{
		NoWait();
	}

	private void ToWait(GameMsgType[] arMsgWaiting)
	{
        if (arMsgWaiting != null)
        {
            // Every registered processor is cleared first, including ones not added here, so only
            // the listed types end the wait.
            NetObserver.ClearNetMsgProcessor();
            for (int i = 0, imax = arMsgWaiting.Length; i < imax; i++)
            {
                NetObserver.AddNetMsgProcessor(arMsgWaiting[i], OnMsgResponse);
            }
            m_bAreaShow = true;
            m_fCountdown = 0f;

            m_ShowArea.SetActive(true);
        }
	}

	private void NoWait()
	{
		NetObserver.ClearNetMsgProcessor();
        m_bAreaShow = false;
		m_fCountdown = 0f;

		m_ShowArea.SetActive(false);

		mTimeOutCB = null;
	}
	
	private void OnMsgResponse(GameMsgBase msg)
	{
		NoWait();
	}
}
