/*
 * Shows a medal's effect prefab as a child of this object. InitIcon frees any earlier instance and
 * load request, stores the effect key and target layer, and starts an asynchronous load. When the
 * load finishes, CallBackLoadFinish instantiates the loaded source under this transform, switches
 * off its child particle objects and applies the layer. FreeResources destroys the instance and
 * releases the load using the same key and callback, so m_strIcon must not change between a
 * request and its release. The MedalInfo overload also keeps the info, which is used for the click
 * tip and for freeing on disable.
 */
using UnityEngine;
using PrideLor.Client.Network.Medal;
using PrideLor.Client.Loader;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Tips;

public class MedalGlodIcon : MonoBehaviour
{
    /// <summary>
    /// Set only by InitIcon(MedalInfo). When non-null, clicks show its description and OnDisable
    /// frees the icon.
    /// </summary>
    private MedalInfo m_curMedalInfo;

    private GameObject m_objIcon;
    /// <summary>
    /// Key of the requested or loaded effect. An empty value means there is nothing to release.
    /// </summary>
    private string m_strIcon = string.Empty;
    private GameLayer m_targetLayer = GameLayer.NONE;

    public void InitIcon(MedalInfo medalInfo)
    {
        m_curMedalInfo = medalInfo;
        if (m_curMedalInfo != null)
        {
            InitIcon(m_curMedalInfo.m_strIcon);
			EnableParticleSystem(false);
            CommonFunc.SetLayer(m_objIcon, GameLayer.UI, true);
        }
        else
        {
            FreeResources();
        }
    }

    /// <summary>
    /// The strKey argument is ignored. The source is looked up by m_strIcon, so it has to be the
    /// key of the most recent request.
    /// </summary>
    private void CallBackLoadFinish(string strKey)
    {
        GameObject objEffectRes = EffectLoader.GetEffectSource(m_strIcon);
        if (objEffectRes != null)
        {
            m_objIcon = (GameObject)Instantiate(objEffectRes);
            m_objIcon.transform.parent = transform;
            m_objIcon.transform.localPosition = Vector3.zero;
            m_objIcon.transform.localEulerAngles = new Vector3(0, 180, 0);
            // The source's scale is copied after parenting, so the instance keeps the prefab's own
            // local scale under this transform.
            m_objIcon.transform.localScale = objEffectRes.transform.localScale;
            EnableParticleSystem(false);
            CommonFunc.SetLayer(m_objIcon, m_targetLayer, true);
        }
        else
        {
            Debug.LogError("MedalGlobIcon InitIcon, EffectLoader Get NULL : " + m_strIcon);
        }
    }

    public void InitIcon(string strIcon)
    {
        InitIcon(strIcon, GameLayer.UI);
    }

    public void InitIcon(string strIcon, GameLayer targetLayer)
    {
        // Freeing first releases the previous key while m_strIcon still holds it. If it were
        // overwritten first, the old load would never be released.
        FreeResources();
        
        m_strIcon = strIcon;
        m_targetLayer = targetLayer;
        EffectLoader.LoadEffectAsync(strIcon, CallBackLoadFinish);
    }

    public void EnableParticleSystem(bool isEnable)
    {
        if (m_objIcon == null)
        {
            return;
        }

        ParticleSystem[] particleSystems = m_objIcon.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < particleSystems.Length; i++)
        {
            // The root is skipped so the icon itself stays active. Only child objects that carry
            // particle systems are toggled.
            if (particleSystems[i].gameObject == m_objIcon)
            {
                continue;
            }

            particleSystems[i].gameObject.SetActive(isEnable);
        }
    }

    public void FreeResources()
    {
        if (m_objIcon != null)
        {
            DestroyObject(m_objIcon);
            m_objIcon = null;
        }

        if (!string.IsNullOrEmpty(m_strIcon))
        {
            // The release passes the same key and callback that LoadEffectAsync was given.
            EffectLoader.ReleaseEffect(m_strIcon, CallBackLoadFinish);
            m_strIcon = string.Empty;
        }
    }

    void OnDisable()
    {
        // Icons set up directly from a string key are not freed here. Only icons bound to a
        // MedalInfo are freed.
        if (m_curMedalInfo != null)
        {
            FreeResources();
        }
    }

    public void OnClickEvent()
    {
        if (m_curMedalInfo != null)
        {
            TipsBoxMgr.ShowOKTipsBox(m_curMedalInfo.m_strDescribe, null);
        }
    }
}
