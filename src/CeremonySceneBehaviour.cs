/*
 * Runs a ceremony scene that shows rookies one after another through a PlayMaker state machine
 * while looping background audio. StartCeremony queues the rookie indices, sends the machine's
 * "Testing" event and turns audio looping on. GetRookieIndex takes the next index from the queue,
 * writes it into the machine's "Index" variable and sends "ShowRookie". Update restarts the audio
 * whenever it stops while looping is on, and StopCeremony hides the UI and ends playback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CeremonySceneBehaviour : MonoBehaviour
{
    [SerializeField]
    Transform m_TransApplicant;
    [SerializeField]
    Transform[] m_TransRookies;
    [SerializeField]
    CSceneCamera m_SceneCamera;
    [SerializeField]
    PlayMakerFSM m_FsmCeremonyCtrl;
    [SerializeField]
    GameObject m_GoUIRoot;
    [SerializeField]
    AudioSource m_AudioSource;

    private int m_nCurIndex;
    private bool m_bIsPlayAudio;

    Queue<int> m_QueRookieIndex = new Queue<int>();
    
    public Transform TransApplicant { get { return m_TransApplicant; } }
    public Transform[] TransRookies { get { return m_TransRookies; } }
    public CSceneCamera CameraControl { get { return m_SceneCamera; } }
    public PlayMakerFSM FsmCeremonyCtrl { get { return m_FsmCeremonyCtrl; } }
    public GameObject UIRoot { get { return m_GoUIRoot; } }
    public AudioSource Audio { get { return m_AudioSource; } }
    /// <summary>
    /// Indices are 1-based: index 1 returns the first transform, while 0, negative values or values
    /// past the array length return null.
    /// </summary>
    public Transform GetRookieTransByIndex(int index)
    {
        Transform ret = null;
        int nRealIndex = index - 1;
        if (nRealIndex >= 0 && nRealIndex < m_TransRookies.Length)
        {
            ret = m_TransRookies[nRealIndex];
        }

        return ret;
    }

    /// <summary>
    /// Clearing first drops any indices left from an earlier ceremony, so only this list is shown,
    /// in its order.
    /// </summary>
    public void StartCeremony(List<int> rookieIndexList)
    {
        m_QueRookieIndex.Clear();
        for(int i=0; i < rookieIndexList.Count; i++)
        {
            m_QueRookieIndex.Enqueue(rookieIndexList[i]);
        }

        m_FsmCeremonyCtrl.SendEvent("Testing");
        m_bIsPlayAudio = true;
    }

    public void StopCeremony()
    {
        m_GoUIRoot.SetActive(false);
        m_bIsPlayAudio = false;
        m_AudioSource.Stop();
    }

    public void ShowPlayerTitle()
    {
        // The mask is the sum of single-layer bits 1, 256, 512 and 1048576, which enables only
        // layers 0, 8, 9 and 20. Every other layer stops rendering on this camera.
        m_SceneCamera.TargetCamera.cullingMask = (1 + 256 + 512 + 1048576);
    }

    void Update()
    {
        // Works as a loop: the clip restarts on the frame after it ends, for as long as the
        // ceremony runs.
        if(m_bIsPlayAudio && m_AudioSource.isPlaying == false)
        {
            m_AudioSource.Play();
        }
    }

    /// <summary>
    /// When the queue is empty the index becomes 0, which GetRookieTransByIndex maps to null, yet
    /// the machine still gets the ShowRookie event.
    /// </summary>
    void GetRookieIndex()
    {
        if(m_QueRookieIndex.Count > 0)
        {
            m_nCurIndex = m_QueRookieIndex.Dequeue();
        }
        else
        {
            m_nCurIndex = 0;
        }

        // The index is written before the event is sent, so the state that handles ShowRookie
        // reads the new value.
        var fsmCurRookieIndex = m_FsmCeremonyCtrl.FsmVariables.GetFsmInt("Index");
        fsmCurRookieIndex.Value = m_nCurIndex;
        m_FsmCeremonyCtrl.SendEvent("ShowRookie");
    }

}
