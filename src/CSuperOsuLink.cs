using UnityEngine;

/// <summary>
/// current the full-length of the link can't decide,so it just match the link's height
/// </summary>
public class CSuperOsuLink :MonoBehaviour
{
    [SerializeField] private MeshRenderer m_ArrowMeshRender;
    [SerializeField] private Transform m_Parent;

    private Material m_Mat;
    private float m_Proportion = 1.0f;

    void Awake()
    {
        m_Mat = m_ArrowMeshRender.material;
    }

    private void InitArrow(float parentScale)
    {
        if(m_Mat!=null)
        {
            // 66 is taken as one arrow tile; a parent x scale of 132 tiles the arrow twice.
            m_Proportion = parentScale / 66.0f;
            m_Mat.SetTextureScale("_DetailTex", new Vector2(m_Proportion,1)); 
        }
    }

    /// <summary>
    /// Runs every frame because the parent's scale changes while the link spreads and shrinks.
    /// </summary>
    void Update()
    {
        if(m_Parent!=null)
        InitArrow(m_Parent.localScale.x);       
    }

}
