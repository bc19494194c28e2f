/*
 * Stores inspector-assigned references for a divorce scene: stand points for a boy, a girl and a
 * third player, the controlling PlayMaker state machine, the UI root and an audio source. Each is
 * exposed as a read-only property, and the class holds no logic.
 */
using UnityEngine;

public class DivorceSceneBehaviour : MonoBehaviour
{
    [SerializeField]
    Transform m_StandBoyPlayer;
    [SerializeField]
    Transform m_StandGirlPlayer;
    [SerializeField]
    Transform m_StandThirdPlayer;
    [SerializeField]
    PlayMakerFSM m_DivorceCtrlFSM;
    [SerializeField]
    GameObject m_UIRoot;
    [SerializeField]
    AudioSource m_AudioSource;

    public Transform StandBoyPlayer { get { return m_StandBoyPlayer; } }
    public Transform StandGirlPlayer { get { return m_StandGirlPlayer; } }
    public Transform StandThirdPlayer { get { return m_StandThirdPlayer; } }
    public PlayMakerFSM DivorceCtrlFSM { get { return m_DivorceCtrlFSM; } }
    public GameObject UIRoot { get { return m_UIRoot; } }
    public AudioSource Audio { get { return m_AudioSource; } }
}
