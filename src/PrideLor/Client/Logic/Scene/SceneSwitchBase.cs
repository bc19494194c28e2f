using System.Collections;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Scene
{
    /// <summary>
    /// One scene switch. SceneSwitchMgr runs its steps in this order, each to its end, one frame
    /// at a time: PrepareSwitch, BeginSwitch, (scene SceneName loads), LoadSceneAnimation,
    /// AddComponent, CreateScenePlayer, the scene's IEPlayerEnterScene, PrepareUIAndData,
    /// FinishSwitch. IsCreatingScene is set while the switch runs.
    /// </summary>
    public class SceneSwitchBase
    {
        public virtual string SceneName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// False while another switch of the same kind is running; such a request is dropped.
        /// </summary>
        public virtual bool CanSwitch
        {
            get { return true; }
        }

        public virtual bool IsCreatingScene
        {
            set { }
        }

        public virtual IEnumerator PrepareSwitch()
        {
            yield break;
        }

        public virtual IEnumerator BeginSwitch()
        {
            yield break;
        }

        public virtual IEnumerator LoadSceneAnimation()
        {
            yield break;
        }

        public virtual IScenceType AddComponent()
        {
            return null;
        }

        public virtual IEnumerator CreateScenePlayer()
        {
            yield break;
        }

        public virtual IEnumerator PrepareUIAndData()
        {
            yield break;
        }

        public virtual IEnumerator FinishSwitch()
        {
            yield break;
        }
    }
}
