/*
 * Holds the scene references for the novice teaching scene and relays PlayMaker events to a target
 * object. Awake hides the main player and NPC stand models, and StartWelcome fires the start_nt
 * event on the control FSM. OnSelectStyle and Onfinishnt forward to Target through SendMessage and
 * log an error when it is null. OnShowplayer reveals the main player.
 */
using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// Pairs a UITexture with a texture name; arrays of these are exposed through ArrayCartoon and
/// ArrayStyle.
/// </summary>
[System.Serializable]
public class NoviceUITexture
{
    [SerializeField]
    public UITexture m_UITexture;
    [SerializeField]
    public string m_strTexName;
}

public class NoviceTeachSceneBehaviour : MonoBehaviour
{
    [SerializeField]
    private Transform m_StandMainPlayer;

    [SerializeField]
    private Transform[] m_StandNpcPlayer;

    [SerializeField]
    private PlayMakerFSM m_NoviceTeachCtrlFSM;

    [SerializeField]
    private PlayMakerFSM m_NameFSM;

    [SerializeField]
    private GameObject m_Target;

    [SerializeField]
    private GameObject m_UIroot;

    [SerializeField]
    private NoviceUITexture[] m_ArrayCartoon;

    [SerializeField]
    private string m_BoyStyleTexNamePrefix;

    [SerializeField]
    private string m_GirlStyleTexNamePrefix;

    [SerializeField]
    private NoviceUITexture[] m_ArrayStyle;

    public GameObject Target
    {
        get { return m_Target; }
        set { m_Target = value; }
    }

    public Transform StandMainPlayer
    {
        get { return m_StandMainPlayer; }
    }

    public PlayMakerFSM NameFSM
    {
        get { return m_NameFSM; }
    }

    public PlayMakerFSM NoviceTeachCtrlFsm
    {
        get { return m_NoviceTeachCtrlFSM; }
    }

    public Transform[] StandNpcPlayer
    {
        get { return m_StandNpcPlayer; }
    }

    public GameObject UIObject
    {
        get { return m_UIroot; }
    }

    public string BoyStyleTexNamePrefix
    {
        get { return m_BoyStyleTexNamePrefix; }
    }

    public string GirlStyleTexNamePrefix
    {
        get { return m_GirlStyleTexNamePrefix; }
    }

    public NoviceUITexture[] ArrayCartoon
    {
        get { return m_ArrayCartoon; }
    }

    public NoviceUITexture[] ArrayStyle
    {
        get { return m_ArrayStyle; }
    }

    void Awake()
    {        
        // The array and each entry are null-checked, so empty inspector slots are skipped.
        if (m_StandMainPlayer != null)
        {
            m_StandMainPlayer.gameObject.SetActive(false);
        }

        if (m_StandNpcPlayer != null)
        {            
            foreach (Transform transModel in m_StandNpcPlayer)
            {
                if (transModel != null)
                {
                    transModel.gameObject.SetActive(false);
                }
            }
        }
    }

    public void StartWelcome()
    {
        if (m_NoviceTeachCtrlFSM != null)
        {
            m_NoviceTeachCtrlFSM.SendEvent("start_nt");
        }
    }

    /// <summary>
    /// Reads the StyleIndex int from the name FSM's variables and passes it as the argument of the
    /// OnSelectStyle message.
    /// </summary>
    void OnSelectStyle()
    {
        int nStyle = NameFSM.FsmVariables.GetFsmInt("StyleIndex").Value;
        if (Target != null)
        {
            Target.SendMessage("OnSelectStyle", nStyle, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            Debug.LogError("NoviceCartoonTexture Target is null");
        }
    }

    void Onfinishnt()
    {
        if (Target != null)
        {
            Target.SendMessage("OnWelcomEndEvent", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            Debug.LogError("NoviceCartoonTexture Target is null");
        }
    }


    /// <summary>
    /// Unlike Awake, this has no null check, so m_StandMainPlayer must be assigned before it runs.
    /// </summary>
    void OnShowplayer()
    {
        m_StandMainPlayer.gameObject.SetActive(true);
    }
}
