using UnityEngine;

/// <summary>
/// Toggles a reward entry's visuals: its particle effect, a normal or claimable background, and a
/// new marker, each skipped when its reference is unassigned.
/// </summary>
public class ShowEffectControl : MonoBehaviour 
{
    [SerializeField]
    private GameObject m_ParticleObj;
    [SerializeField]
    private UISprite m_NormalBG;
    [SerializeField]
    private UISprite m_CanReceiveBG;
    [SerializeField]
    private GameObject m_NewSprite;

    /// <summary>
    /// 是否播放粒子特效
    /// </summary>
    /// <param name="needPlay"></param>
    public void PlayParticle(bool needPlay)
    {
         if(m_ParticleObj != null)
         {
             m_ParticleObj.SetActive(needPlay);
         }
    }

    public void SetCanReceiveBG(bool canReceive)
    {
        // Exactly one background is shown, and only when both sprites are assigned; otherwise
        // nothing changes.
        if(m_NormalBG!=null&&m_CanReceiveBG!=null)
        {
            m_NormalBG.gameObject.SetActive(!canReceive);
            m_CanReceiveBG.gameObject.SetActive(canReceive);
        }
    }

    public void OpenNewSprite(bool isNew)
    {
        if(m_NewSprite!=null)
        {
            m_NewSprite.SetActive(isNew);
        }
    }
}
