using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;

namespace PrideLor.Client.Loader
{
    /// <summary>
    /// Loads one body part or cloth ("Role/Body/&lt;dir&gt;&lt;file&gt;" through the engine's Resources)
    /// and hands out its skinned mesh objects. Release destroys what was loaded; a pending async load
    /// that is released never calls back.
    /// </summary>
    public class RoleBodyLoader
    {
        private const string BODY_DIR = "Role/Body/";

        private string m_FileName = string.Empty;
        private string m_SubDir = string.Empty;
        private ItemCloth_Type m_ClothType;
        private ItemCloth_Type[] m_ExcludeTypes;
        private GameObject m_BodyInstance;
        private List<GameObject> m_MainGameObjects = new List<GameObject>();
        private List<object> m_BoneNames = new List<object>();
        private bool m_Loaded = false;
        private bool m_Released = false;

        public static RoleBodyLoader GetRoleBodyLoader(string fileName, ItemCloth_Type clothType, ItemCloth_Type[] excludeTypes, string subDir)
        {
            RoleBodyLoader loader = new RoleBodyLoader();
            loader.m_FileName = fileName ?? string.Empty;
            loader.m_ClothType = clothType;
            loader.m_ExcludeTypes = excludeTypes;
            loader.m_SubDir = subDir ?? string.Empty;
            return loader;
        }

        /// <summary>
        /// True when the resource has to come from the resource server first.
        /// </summary>
        public bool IsNetLoad
        {
            get { return WWWDownLoaderConfig.CheckResNeedUpdate(m_FileName); }
        }

        /// <summary>
        /// The skinned mesh objects of the loaded part; empty before loading.
        /// </summary>
        public List<GameObject> GetMainGameObject
        {
            get { return m_MainGameObjects; }
        }

        /// <summary>
        /// One StringHolder of bone names per mesh object, in the same order, when the part has them.
        /// </summary>
        public List<object> GetBoneNames
        {
            get { return m_BoneNames; }
        }

        public IEnumerator LoadBodySync()
        {
            if (!m_Loaded && !m_Released)
            {
                m_Loaded = true;
                GameObject prefab = Resources.Load<GameObject>(BODY_DIR + m_SubDir + m_FileName);
                yield return null;
                if (prefab != null && !m_Released)
                {
                    m_BodyInstance = UnityEngine.Object.Instantiate(prefab) as GameObject;
                    m_BodyInstance.name = m_ClothType.ToString() + "_" + m_FileName;
                    SkinnedMeshRenderer[] renderers = m_BodyInstance.GetComponentsInChildren<SkinnedMeshRenderer>(true);
                    for (int i = 0; i < renderers.Length; i++)
                    {
                        if (!IsExcluded(renderers[i].gameObject.name))
                        {
                            m_MainGameObjects.Add(renderers[i].gameObject);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads through the frame loop, then calls back with this loader and whether a part came.
        /// </summary>
        public void LoadBodyAsync(Callback<RoleBodyLoader, bool> callBack)
        {
            if (MainCoroutine.mainCoroutine != null)
            {
                MainCoroutine.mainCoroutine.StartCoroutine(LoadAndNotify(callBack));
            }
            else
            {
                IEnumerator itor = LoadAndNotify(callBack);
                while (itor.MoveNext())
                {
                }
            }
        }

        public void Release()
        {
            m_Released = true;
            if (m_BodyInstance != null)
            {
                UnityEngine.Object.Destroy(m_BodyInstance);
            }
            for (int i = 0; i < m_MainGameObjects.Count; i++)
            {
                if (m_MainGameObjects[i] != null)
                {
                    UnityEngine.Object.Destroy(m_MainGameObjects[i]);
                }
            }
            m_BodyInstance = null;
            m_MainGameObjects.Clear();
            m_BoneNames.Clear();
        }

        private IEnumerator LoadAndNotify(Callback<RoleBodyLoader, bool> callBack)
        {
            IEnumerator itor = LoadBodySync();
            while (itor.MoveNext())
            {
                yield return null;
            }
            if (!m_Released && callBack != null)
            {
                callBack(this, m_BodyInstance != null);
            }
        }

        /// <summary>
        /// A mesh object named after an excluded cloth type is left out.
        /// </summary>
        private bool IsExcluded(string objName)
        {
            if (m_ExcludeTypes != null)
            {
                for (int i = 0; i < m_ExcludeTypes.Length; i++)
                {
                    if (objName == m_ExcludeTypes[i].ToString())
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
