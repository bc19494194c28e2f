/*
 * Holds the stand-point transforms for the minister, groom, bride and audience of a wedding scene,
 * and drives the wedding through PlayMaker FSMs. Awake hides every assigned stand point and skips
 * null entries. SetNames writes into the name FSM's string variables. StartWedding sends the
 * "test_wedding" event to the control FSM. OnWeddingEnd disables the audio source and forwards
 * OnWeddingEndEvent to this GameObject.
 */
using UnityEngine;

public class WeddingSceneBehaviour : MonoBehaviour
{

    [SerializeField]
    Transform m_StandMinisterPlayer;
    [SerializeField]
    Transform m_StandGroomPlayer;
    [SerializeField]
    Transform m_StandBridePlayer;
    [SerializeField]
    Transform[] m_StandAudiencePlayer;

    [SerializeField] 
    private PlayMakerFSM m_WeddingCtrlFSM = null;

    [SerializeField] 
    private AudioSource m_AudioSource = null;

    [SerializeField]
    private PlayMakerFSM m_NameFSM = null;
    
    public Transform StandMinisterPlayer
    {
        get { return m_StandMinisterPlayer; }
    }

    public Transform StandGroomPlayer
    {
        get { return m_StandGroomPlayer; }
    }

    public Transform StandBridePlayer
    {
        get { return m_StandBridePlayer; }
    }

    public Transform[] StandAudiencePlayer
    {
        get { return m_StandAudiencePlayer; }
    }

    public PlayMakerFSM WeddingCtrlFSM
    {
        get { return this.m_WeddingCtrlFSM; }
    }

    public PlayMakerFSM NameFSM
    {
        get { return m_NameFSM; }
    }
    // Use this for initialization
	void  Awake () 
    {
        if (null != m_StandMinisterPlayer)
        {
            m_StandMinisterPlayer.gameObject.SetActive(false);
        }

        // Unity's object truth test is false for unassigned or destroyed objects, the same check
        // as the null comparison above.
        if (m_StandBridePlayer)
        {
            m_StandBridePlayer.gameObject.SetActive(false);
        }

        if (m_StandGroomPlayer)
        {
            m_StandGroomPlayer.gameObject.SetActive(false);
        }

        if (m_StandAudiencePlayer != null)
        {
            foreach (Transform item in m_StandAudiencePlayer)
            {
                if (null != item)
                {
                    item.gameObject.SetActive(false);
                }
            }
        }
	
	}
    public void SetNames(string groomName,string brideName)
    {
        if (null != m_NameFSM)
        {
            // Names are only written when a name FSM is assigned; otherwise the call does nothing.
            m_NameFSM.FsmVariables.GetFsmString("boyname").Value = groomName;
            m_NameFSM.FsmVariables.GetFsmString("girlname").Value = brideName;
        }
    }
    public void StartWedding()
    {
        if (null != m_WeddingCtrlFSM)
        {
            // Does nothing when no control FSM is assigned.
            m_WeddingCtrlFSM.SendEvent("test_wedding");
        }
    }

    //fsm event
    void OnWeddingEnd()
    {
        if (null != m_AudioSource)
        {
            m_AudioSource.enabled = false;
        }
        // DontRequireReceiver stops SendMessage from logging an error when no component on this
        // GameObject handles OnWeddingEndEvent.
        gameObject.SendMessage("OnWeddingEndEvent", SendMessageOptions.DontRequireReceiver);
    }
}
