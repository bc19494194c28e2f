/*
 * Base for managers that load one prefab as a coroutine, show it for the duration of a stage and
 * then destroy it. Subclasses supply PrefabName and EventDef. StartInitPrefab wraps its argument
 * with the loading overlay turned on and runs InitShowPrefab, which loads, instantiates, activates
 * and announces the object. OnDestroyUI undoes this and releases the prefab.
 */
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Loader;
using UnityEngine;

namespace PrideLor.Client.Logic.Loading
{
    public class LoadingPrefabParam
    {
        /// <summary>
        /// Bundles an arbitrary payload with the choice of showing the loading overlay during the
        /// load.
        /// </summary>
        public LoadingPrefabParam(object param, bool isShowLoading)
        {
            Param = param;
            IsShowLoading = isShowLoading;
        }
        public object Param { get; private set; }
        public bool IsShowLoading { get; private set; }
    }

    /// <summary>
    /// 页面入口整体进度管理器, 在切换中场阶段使用的
    /// </summary>
    public class LoadingPrefabMgr
    {
        protected GameObject showObj = null;

        protected virtual string PrefabName
        {
            get { return string.Empty; }
        }

        protected virtual string EventDef
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Each step of the nested iterator takes one frame, and the values it yields are
        /// discarded.
        /// </summary>
        protected IEnumerator StartInitPrefab(object obj)
        {
            LoadingPrefabParam prefabParam = new LoadingPrefabParam(obj, true);
            if (prefabParam != null)
            {
                IEnumerator itor = InitShowPrefab(prefabParam);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        /// <summary>
        /// The overlay is shown before loading and hidden after it, but only when the parameter
        /// asks for it. The instance is kept across scene loads through DontDestroyOnLoad. When
        /// EventDef is non-empty, the fixed "LOADING_STAGE_SHOW" event is broadcast; EventDef only
        /// decides whether that happens.
        /// </summary>
        protected IEnumerator InitShowPrefab(LoadingPrefabParam param)
        {
            if (param != null)
            {
                bool isShowLoading = param.IsShowLoading;
                if (isShowLoading)
                {
                    LoadingMgr.ShowLoading(true);
                }
                IEnumerator itor = PrefabLoader.LoadPrefabSync(PrefabName, false);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                UnityEngine.Object tempObj = PrefabLoader.GetPrefab(PrefabName);
                if (tempObj != null)
                {
                    showObj = Object.Instantiate(tempObj) as GameObject;
                    showObj.name = PrefabName;
                    Object.DontDestroyOnLoad(showObj);
                }

                if (showObj != null)
                {
                    showObj.SetActive(true);
                    if (!string.IsNullOrEmpty(this.EventDef))
                    {
                        Messenger<bool>.Broadcast("LOADING_STAGE_SHOW", true, MessengerMode.NOT_REQUIRE_LISTENER);
                    }
                }
                if (isShowLoading)
                {
                    LoadingMgr.ShowLoading(false);
                }
            }
            else
            {
                Debug.LogError("LoadingStageMgr InitShowStage param can not be null.");
            }
        }

        /// <summary>
        /// The object is deactivated before Destroy, so it stops showing at once. The prefab is
        /// then released even if no instance existed.
        /// </summary>
        public void OnDestroyUI()
        {
            if (showObj != null)
            {
                showObj.SetActive(false);
                GameObject.Destroy(showObj);
                showObj = null;
            }

            ReleasePerfab();
        }

        private void ReleasePerfab()
        {
			if(!string.IsNullOrEmpty(this.PrefabName)){
            	PrefabLoader.ReleasePrefab(PrefabName);
			}
        }
    }
}
