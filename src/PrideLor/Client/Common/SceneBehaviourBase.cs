using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// The behaviour on the root of a loaded scene: its camera, stand points, devices and events,
    /// and the scene logic component added by the switch (CurScene).
    /// </summary>
    public class SceneBehaviourBase : MonoBehaviour
    {
        [SerializeField]
        protected CSceneCamera m_CameraControl;
        [SerializeField]
        protected StandPlayerPosition[] m_StandPlayerPosition;

        protected Dictionary<int, ISceneItem> m_SceneItems = new Dictionary<int, ISceneItem>();
        protected Dictionary<byte, ISceneEventItem> m_SceneEventItems = new Dictionary<byte, ISceneEventItem>();

        public IScenceType CurScene { get; set; }

        public ISceneCamera CameraControl
        {
            get
            {
                if (m_CameraControl == null)
                {
                    m_CameraControl = GetComponentInChildren<CSceneCamera>();
                }
                return m_CameraControl;
            }
        }

        /// <summary>
        /// The scene's stand groups; each holds the stand points of one use (seats, spawn points, ...).
        /// </summary>
        public IStandPlayerPosition[] StandPlayerPosition
        {
            get { return m_StandPlayerPosition; }
        }

        public void RegisterSceneItem(ISceneItem item)
        {
            if (item != null)
            {
                m_SceneItems[item.ItemIndex] = item;
            }
        }

        public void RegisterSceneEventItem(ISceneEventItem item)
        {
            if (item != null)
            {
                m_SceneEventItems[item.EventID] = item;
            }
        }

        public Dictionary<int, ISceneItem> GetSceneItemMap()
        {
            return m_SceneItems;
        }

        public ISceneItem GetSceneObjByIndex(int index)
        {
            ISceneItem item;
            m_SceneItems.TryGetValue(index, out item);
            return item;
        }

        public ISceneEventItem GetSceneEventItemByID(byte eventID)
        {
            ISceneEventItem item;
            m_SceneEventItems.TryGetValue(eventID, out item);
            return item;
        }
    }
}
