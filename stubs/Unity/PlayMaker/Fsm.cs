// Stand-in for the PlayMaker visual state-machine plug-in's runtime (HutongGames.PlayMaker: Fsm, its states and transitions, FsmVariables, typed variables, FsmStateAction and its attributes).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    /// <summary>
    /// The state machine of a PlayMakerFSM: variables are kept; events are recorded and logged. The graph (states, their
    /// actions and transitions) is an editor asset that is not in the repository; a graph given to it runs as the plug-in
    /// runs one: an event (from the active state's transitions, else the global ones) leaves the active state (its
    /// actions' OnExit) and enters the next (each action's OnEnter, in order); each frame the actions not finished get
    /// OnUpdate, and once all have finished the state gets the FINISHED event.
    /// </summary>
    public class Fsm
    {
        public const string FinishedEvent = "FINISHED";

        readonly PlayMakerFSM mOwner;
        readonly FsmVariables mVariables = new FsmVariables();
        readonly List<string> mEvents = new List<string>();
        readonly List<FsmState> mStates = new List<FsmState>();
        readonly List<FsmTransition> mGlobalTransitions = new List<FsmTransition>();
        FsmState mActiveState;
        bool mStarted = false;

        public Fsm(PlayMakerFSM owner)
        {
            mOwner = owner;
        }

        public PlayMakerFSM Owner { get { return mOwner; } }

        public string Name { get { return mOwner != null ? mOwner.FsmName : ""; } }

        public FsmVariables Variables { get { return mVariables; } }

        public bool Started { get { return mStarted; } }

        /// <summary>The events received so far, oldest first.</summary>
        public List<string> ReceivedEvents { get { return mEvents; } }

        public List<FsmState> States { get { return mStates; } }

        public List<FsmTransition> GlobalTransitions { get { return mGlobalTransitions; } }

        /// <summary>The state entered on Start; none: the graph waits for an event.</summary>
        public string StartState { get; set; }

        public FsmState ActiveState { get { return mActiveState; } }

        public string ActiveStateName { get { return mActiveState != null ? mActiveState.Name : ""; } }

        public void Start()
        {
            mStarted = true;
            FsmState start = GetState(StartState);
            if (start != null)
            {
                SwitchState(start);
            }
        }

        public void Stop()
        {
            SwitchState(null);
            mStarted = false;
        }

        public void Event(string eventName)
        {
            mEvents.Add(eventName);
            Debug.Log("PlayMakerFSM " + (mOwner != null ? mOwner.name : "") + "/" + Name + ": event " + eventName);
            FsmTransition transition = mActiveState != null ? mActiveState.Transitions.Find(t => t.EventName == eventName) : null;
            if (transition == null)
            {
                transition = mGlobalTransitions.Find(t => t.EventName == eventName);
            }
            FsmState next = transition != null ? GetState(transition.ToState) : null;
            if (next != null)
            {
                SwitchState(next);
            }
        }

        public FsmState GetState(string name)
        {
            return string.IsNullOrEmpty(name) ? null : mStates.Find(s => s.Name == name);
        }

        /// <summary>A frame of the active state: its unfinished actions' OnUpdate.</summary>
        public void Update()
        {
            FsmState state = mActiveState;
            if (state == null)
            {
                return;
            }
            foreach (FsmStateAction action in state.Actions)
            {
                if (mActiveState != state)
                {
                    return;
                }
                if (!action.Finished)
                {
                    action.OnUpdate();
                }
            }
            SendFinishedIfDone(state);
        }

        void SwitchState(FsmState next)
        {
            if (mActiveState != null)
            {
                foreach (FsmStateAction action in mActiveState.Actions)
                {
                    action.OnExit();
                }
            }
            mActiveState = next;
            if (next == null)
            {
                return;
            }
            foreach (FsmStateAction action in next.Actions)
            {
                if (mActiveState != next)
                {
                    return;
                }
                action.Enter(this);
                action.OnEnter();
            }
            SendFinishedIfDone(next);
        }

        void SendFinishedIfDone(FsmState state)
        {
            if (mActiveState == state && state.Actions.TrueForAll(a => a.Finished))
            {
                FsmTransition finished = state.Transitions.Find(t => t.EventName == FinishedEvent);
                if (finished != null)
                {
                    Event(FinishedEvent);
                }
            }
        }

        public FsmBool GetFsmBool(string name)
        {
            return mVariables.GetFsmBool(name);
        }

        public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault)
        {
            if (ownerDefault == null) return null;
            if (ownerDefault.OwnerOption == OwnerDefaultOption.UseOwner) return mOwner != null ? mOwner.gameObject : null;
            return ownerDefault.GameObject != null ? ownerDefault.GameObject.Value : null;
        }
    }

    /// <summary>The variables of an FSM by name: a name asked for first is created then, and the same object is given back after.</summary>
    public class FsmVariables
    {
        readonly Dictionary<string, NamedVariable> mVariables = new Dictionary<string, NamedVariable>();

        T Get<T>(string name) where T : NamedVariable, new()
        {
            string key = typeof(T).Name + ":" + name;
            NamedVariable v;
            if (!mVariables.TryGetValue(key, out v))
            {
                v = new T();
                v.Name = name;
                mVariables.Add(key, v);
            }
            return (T)v;
        }

        public FsmBool GetFsmBool(string name) { return Get<FsmBool>(name); }

        public FsmInt GetFsmInt(string name) { return Get<FsmInt>(name); }

        public FsmString GetFsmString(string name) { return Get<FsmString>(name); }

        public FsmGameObject GetFsmGameObject(string name) { return Get<FsmGameObject>(name); }

        public FsmVector3 GetFsmVector3(string name) { return Get<FsmVector3>(name); }

        public FsmBool FindFsmBool(string name) { return Get<FsmBool>(name); }

        public FsmInt FindFsmInt(string name) { return Get<FsmInt>(name); }
    }

    public abstract class NamedVariable
    {
        public string Name { get; set; }
    }

    public class FsmBool : NamedVariable
    {
        public bool Value { get; set; }
    }

    public class FsmInt : NamedVariable
    {
        public int Value { get; set; }
    }

    public class FsmString : NamedVariable
    {
        string mValue = "";

        public string Value { get { return mValue; } set { mValue = value ?? ""; } }
    }

    public class FsmGameObject : NamedVariable
    {
        public GameObject Value { get; set; }
    }

    public class FsmVector3 : NamedVariable
    {
        public Vector3 Value { get; set; }
    }

    public enum OwnerDefaultOption
    {
        UseOwner,
        SpecifyGameObject,
    }

    /// <summary>An action's target: the FSM's own object, or the one given.</summary>
    public class FsmOwnerDefault
    {
        public OwnerDefaultOption OwnerOption = OwnerDefaultOption.UseOwner;
        public FsmGameObject GameObject = new FsmGameObject();
    }

    /// <summary>A state of a graph: its actions, run in order, and the events that lead out of it.</summary>
    public class FsmState
    {
        public FsmState(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public List<FsmStateAction> Actions = new List<FsmStateAction>();

        public List<FsmTransition> Transitions = new List<FsmTransition>();
    }

    /// <summary>An event that leads to a state.</summary>
    public class FsmTransition
    {
        public FsmTransition(string eventName, string toState)
        {
            EventName = eventName;
            ToState = toState;
        }

        public string EventName { get; private set; }

        public string ToState { get; private set; }
    }

    /// <summary>Base of the actions of a state: entered with it, updated each frame until finished, exited with it.</summary>
    public abstract class FsmStateAction
    {
        public Fsm Fsm { get; set; }

        public GameObject Owner { get { return Fsm != null && Fsm.Owner != null ? Fsm.Owner.gameObject : null; } }

        public bool Finished { get; private set; }

        internal void Enter(Fsm fsm)
        {
            Fsm = fsm;
            Finished = false;
        }

        public virtual void Reset() { }

        public virtual void OnEnter() { }

        public virtual void OnUpdate() { }

        public virtual void OnExit() { }

        public void Finish()
        {
            Finished = true;
        }
    }

    public enum ActionCategory
    {
        ScriptControl,
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActionCategoryAttribute : Attribute
    {
        public ActionCategoryAttribute(ActionCategory category)
        {
            Category = category.ToString();
        }

        public string Category { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RequiredFieldAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class CheckForComponentAttribute : Attribute
    {
        public CheckForComponentAttribute(Type type)
        {
            Type0 = type;
        }

        public Type Type0 { get; private set; }
    }
}
