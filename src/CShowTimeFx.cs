/*
 * Turns on the effect object and sends "entershowtime" to its PlayMaker state machine.
 */
using UnityEngine;

public class CShowTimeFx : MonoBehaviour
{
    [SerializeField]
    private PlayMakerFSM m_FSM;
    public void Play()
    {
        gameObject.SetActive(true);
        m_FSM.SendEvent("entershowtime");
    }
}
