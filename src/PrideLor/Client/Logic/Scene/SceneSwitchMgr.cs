using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Scene
{
    /// <summary>
    /// Runs scene switches one after another through the frame loop. A switch asked for while one
    /// runs waits its turn; a switch whose CanSwitch is false is dropped.
    /// </summary>
    public class SceneSwitchMgr
    {
        private static Queue<object> s_Pending = new Queue<object>();
        private static SceneSwitchRunner s_Runner = null;

        public static bool IsSwitching { get; private set; }

        public static void TrySwitch(SceneSwitchBase sceneSwitch)
        {
            if (sceneSwitch != null)
            {
                Enqueue(sceneSwitch);
            }
        }

        /// <summary>
        /// Queues a step that is not a full switch (leaving a room, ...); it runs in turn with the
        /// switches.
        /// </summary>
        public static void TrySwitch(CallbackReturn<IEnumerator, object> itorCb, object data)
        {
            if (itorCb != null)
            {
                SceneSwitchInfo info = new SceneSwitchInfo();
                info.m_ItorCb = itorCb;
                info.m_Data = data;
                Enqueue(info);
            }
        }

        private static void Enqueue(object item)
        {
            s_Pending.Enqueue(item);
            if (s_Runner == null)
            {
                GameObject go = new GameObject("SceneSwitchMgr");
                Object.DontDestroyOnLoad(go);
                s_Runner = go.AddComponent<SceneSwitchRunner>();
            }
            if (!IsSwitching)
            {
                IsSwitching = true;
                s_Runner.StartCoroutine(RunPending());
            }
        }

        private static IEnumerator RunPending()
        {
            while (s_Pending.Count > 0)
            {
                object item = s_Pending.Dequeue();
                IEnumerator itor = null;
                SceneSwitchBase sceneSwitch = item as SceneSwitchBase;
                if (sceneSwitch != null)
                {
                    itor = SwitchToScence(sceneSwitch);
                }
                else
                {
                    SceneSwitchInfo info = item as SceneSwitchInfo;
                    itor = info.m_ItorCb(info.m_Data);
                }
                while (itor != null && itor.MoveNext())
                {
                    yield return null;
                }
            }
            IsSwitching = false;
        }

        internal static void OnRunnerDestroyed()
        {
            s_Runner = null;
            s_Pending.Clear();
            IsSwitching = false;
        }

        /// <summary>
        /// Runs every step of one switch; the caller drives it frame by frame.
        /// </summary>
        public static IEnumerator SwitchToScence(SceneSwitchBase sceneSwitch)
        {
            if (sceneSwitch == null || !sceneSwitch.CanSwitch)
            {
                yield break;
            }
            sceneSwitch.IsCreatingScene = true;

            IEnumerator itor = sceneSwitch.PrepareSwitch();
            while (itor.MoveNext())
            {
                yield return null;
            }
            itor = sceneSwitch.BeginSwitch();
            while (itor.MoveNext())
            {
                yield return null;
            }

            CSceneBehaviour oldBehaviour = CSceneBehaviour.Current;
            AsyncOperation op = Application.LoadLevelAsync(sceneSwitch.SceneName);
            yield return null;
            while (op != null && !op.isDone)
            {
                yield return null;
            }
            // The scene files are not part of the program: a loaded scene without its own scene
            // behaviour gets a blank one on its (blank) root.
            if (CSceneBehaviour.Current == null || CSceneBehaviour.Current == oldBehaviour)
            {
                GameObject sceneRoot = GameObject.Find("/" + sceneSwitch.SceneName) ?? new GameObject(sceneSwitch.SceneName);
                sceneRoot.AddComponent<CSceneBehaviour>();
            }

            itor = sceneSwitch.LoadSceneAnimation();
            while (itor.MoveNext())
            {
                yield return null;
            }

            IScenceType scene = sceneSwitch.AddComponent();
            if (scene != null && CSceneBehaviour.Current != null)
            {
                CSceneBehaviour.Current.CurScene = scene;
            }

            itor = sceneSwitch.CreateScenePlayer();
            while (itor.MoveNext())
            {
                yield return null;
            }
            if (scene != null)
            {
                itor = scene.IEPlayerEnterScene(true);
                while (itor != null && itor.MoveNext())
                {
                    yield return null;
                }
            }

            itor = sceneSwitch.PrepareUIAndData();
            while (itor.MoveNext())
            {
                yield return null;
            }
            itor = sceneSwitch.FinishSwitch();
            while (itor.MoveNext())
            {
                yield return null;
            }
            sceneSwitch.IsCreatingScene = false;
        }
    }

    /// <summary>
    /// Hosts the switch coroutine on an object that survives scene loads.
    /// </summary>
    public class SceneSwitchRunner : MonoBehaviour
    {
        void OnDestroy()
        {
            SceneSwitchMgr.OnRunnerDestroyed();
        }
    }
}
