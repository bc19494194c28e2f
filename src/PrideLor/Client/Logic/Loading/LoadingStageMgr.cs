/*
 * Loading screen between stages, built on LoadingPrefabMgr with its own prefab resource and event
 * name. It is reached through a single lazily created instance.
 */
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using UnityEngine;

namespace PrideLor.Client.Logic.Loading
{
    /// <summary>
    /// 页面入口整体进度管理器, 在切换中场阶段使用的
    /// </summary>
    public class LoadingStageMgr : LoadingPrefabMgr
    {
        /// <summary>
        /// 单例对象
        /// </summary>
        private static LoadingStageMgr mInstance = null;
        /// <summary>
        /// 单例属性
        /// </summary>
        public static LoadingStageMgr Instance
        {
            // The first access creates the instance; later accesses return the same one.
            get
            {
                if (mInstance == null)
                {
                    mInstance = new LoadingStageMgr();
                }
                return mInstance;
            }
        }

        protected override string PrefabName
        {
            get { return CommonDef.LOADINGSTAGE_PREFAB_RES; }
        }

        protected override string EventDef
        {
            get { return "LOADING_STAGE_SHOW"; }
        }
        #region 加载loading界面

        /// <summary>
        /// Runs the base load with a null payload. The caller has to drive the returned iterator,
        /// for example as a coroutine.
        /// </summary>
        public IEnumerator ShowLoadingStage()
        {
            IEnumerator itor = StartInitPrefab(null);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        #endregion
    }
}
