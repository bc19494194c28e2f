// Stand-in for the PlayMaker visual state-machine plug-in's runtime (HutongGames.PlayMaker: Fsm, FsmVariables, typed variables, FsmStateAction and its attributes).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    /// <summary>The state machine of a PlayMakerFSM: variables are kept; events are recorded and logged, as no graph is there to run them.</summary>
    public class Fsm
    {
        readonly PlayMakerFSM mOwner;
        readonly FsmVariables mVariables = new FsmVariables();
        readonly List<string> mEvents = new List<string>();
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

        public void Start()
        {
            mStarted = true;
        }

        public void Stop()
        {
            mStarted = false;
        }

        public void Event(string eventName)
        {
            mEvents.Add(eventName);
            Debug.Log("PlayMakerFSM " + (mOwner != null ? mOwner.name : "") + "/" + Name + ": event " + eventName);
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

    /// <summary>Base of the actions of a state; the graphs that would run them are not written.</summary>
    public abstract class FsmStateAction
    {
        public Fsm Fsm { get; set; }

        public bool Finished { get; private set; }

        public virtual void Reset() { }

        public virtual void OnEnter() { }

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
