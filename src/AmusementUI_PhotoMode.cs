/*
 * Switches the amusement scene into and out of photo mode. Show toggles this panel, its camera and
 * the scene's photo mode. On entry it hides each configured object and remembers its active state,
 * so that leaving can restore it. Init hands the current scene's first two photo-mode transforms
 * to the camera controller.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic;

public class AmusementUI_PhotoMode : MonoBehaviour
{
    [SerializeField] UIToggleEx m_ShowTitle;
    [SerializeField] GameObject[] m_GoHides;
    [SerializeField] Camera m_CameraCtrl;
    [SerializeField] AmusementPhotoModeCamCtrl m_SpringCameraCtrl;

    AmusementScene m_CurScene;
    /// <summary>
    /// The scene is looked up from CommonLogicData only while the cached value is null. Once an
    /// AmusementScene is found it is reused, while a scene of another type makes the lookup repeat
    /// on each access.
    /// </summary>
    AmusementScene CurScene
    {
        get 
        {
            if (null == m_CurScene)
            {
                var scene = CommonLogicData.CurrentSceneBehaviour;
                if (null != scene)
                    m_CurScene = scene.CurScene as AmusementScene;
            }
            return m_CurScene; 
        }
    }

    public void Init()
    {
        if (null != CurScene && null != m_SpringCameraCtrl)
        {
            Transform[] trans = CurScene.PhotoModeTrasnArr;
            // At least two transforms are needed; with fewer the controller is left uninitialised,
            // and any beyond the first two are ignored.
            if (null != trans && trans.Length > 1)
            {
                m_SpringCameraCtrl.InitTrans(trans[0], trans[1]);
            }
        }
    }

    Dictionary<GameObject, bool> m_GoDic;
    public void Show(bool isShow)
    {
        gameObject.SetActive(isShow);

        if (null != m_CameraCtrl)
            m_CameraCtrl.gameObject.SetActive(isShow);

        if (null != CurScene)
            CurScene.ShowPhotoMode(isShow);
        

        if (isShow)
        {
            GameObject targetGo = null;
 
            if (null == m_GoDic)
            {
                m_GoDic = new Dictionary<GameObject, bool>();
            }
            else
            {
                m_GoDic.Clear();
            }

            for (int i = 0; i < m_GoHides.Length; i++)
            {
                if (isShow)
                {
                    targetGo = m_GoHides[i];
                    // Duplicates in m_GoHides are skipped, so the first recorded state wins. A
                    // second Show(true) with no Show(false) in between records the already hidden
                    // objects as inactive.
                    if (null != targetGo &&
                        !m_GoDic.ContainsKey(targetGo))
                    {

                        m_GoDic.Add(targetGo, targetGo.activeSelf);
                        targetGo.SetActive(false);
                    }
                }
            }

            if (null != m_ShowTitle)
            {
                m_ShowTitle.Init(true, PrideLor.Client.Logic.Amusement.AmusementData.ShowPlayerTitle);
            }
        }
        else
        {
            if (null != m_GoDic && m_GoDic.Count > 0)
            {
                foreach (var go in m_GoDic.Keys)
                {
                    if (null != go)
                    {
                        go.SetActive(m_GoDic[go]);
                    }
                }

                m_GoDic.Clear();
            }

            // Leaving photo mode always turns player titles back on, whatever the toggle was set
            // to.
            PrideLor.Client.Logic.Amusement.AmusementData.ShowPlayerTitle(true);
        }
    }
}
