using System;
using PrideLor.Client.Common.Messengers;
using UnityEngine;

namespace PrideLor.Client.Logic.Prefab
{
    /// <summary>
    /// One shared UI prefab that is loaded the first time it is asked for and then kept across
    /// scenes. Showing it sends EventDef with the caller's data to the control on the prefab.
    /// </summary>
    public class DynamicPrefabMgrBase
    {
        protected GameObject m_ShowObj = null;
        private bool m_IsLoading = false;

        protected virtual string PrefabName
        {
            get { return string.Empty; }
        }

        protected virtual string EventDef
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// The control script the prefab carries, added when the loaded object lacks it.
        /// </summary>
        protected virtual Type ControlType
        {
            get { return null; }
        }

        public bool IsLoading
        {
            get { return m_IsLoading; }
        }

        /// <summary>
        /// Loads the prefab once (a blank placeholder when no asset provides it) and keeps the
        /// instance alive through scene loads.
        /// </summary>
        protected bool LoadPrefab()
        {
            if (m_ShowObj == null && !string.IsNullOrEmpty(PrefabName))
            {
                m_IsLoading = true;
                UnityEngine.Object prefab = Resources.Load(PrefabName, typeof(GameObject));
                if (prefab != null)
                {
                    m_ShowObj = UnityEngine.Object.Instantiate(prefab) as GameObject;
                }
                if (m_ShowObj != null)
                {
                    m_ShowObj.name = PrefabName;
                    UnityEngine.Object.DontDestroyOnLoad(m_ShowObj);
                    if (ControlType != null && m_ShowObj.GetComponent(ControlType) == null)
                    {
                        m_ShowObj.AddComponent(ControlType);
                    }
                }
                else
                {
                    Debug.LogError("DynamicPrefabMgrBase: can not load prefab " + PrefabName);
                }
                m_IsLoading = false;
            }
            return m_ShowObj != null;
        }

        /// <summary>
        /// Shows the prefab and hands param to it through EventDef.
        /// </summary>
        protected void ShowPrefab(object param)
        {
            if (LoadPrefab())
            {
                m_ShowObj.SetActive(true);
                if (!string.IsNullOrEmpty(EventDef))
                {
                    Messenger<object>.Broadcast(EventDef, param);
                }
            }
        }

        /// <summary>
        /// Sends an event without data to the loaded prefab; nothing happens before it is loaded.
        /// </summary>
        protected void SendToPrefab(string eventName)
        {
            if (m_ShowObj != null)
            {
                Messenger.Broadcast(eventName);
            }
        }

        public void OnDestroyUI()
        {
            if (m_ShowObj != null)
            {
                m_ShowObj.SetActive(false);
                UnityEngine.Object.Destroy(m_ShowObj);
                m_ShowObj = null;
            }
        }
    }
}
