// Stand-in for the PlayMaker visual state-machine plug-in's component (PlayMakerFSM): it keeps its variables, logs the events sent to it
// and runs its graph's states (Fsm); the graphs are editor assets and are not written.
using System;
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
    [SerializeField] string fsmName = "FSM";
    Fsm mFsm;

    public Fsm Fsm
    {
        get
        {
            if (mFsm == null) mFsm = new Fsm(this);
            return mFsm;
        }
    }

    public string FsmName { get { return fsmName; } set { fsmName = value; } }

    public FsmVariables FsmVariables { get { return Fsm.Variables; } }

    public void SendEvent(string eventName)
    {
        Fsm.Event(eventName);
    }

    void Start()
    {
        Fsm.Start();
    }

    void Update()
    {
        Fsm.Update();
    }
}
