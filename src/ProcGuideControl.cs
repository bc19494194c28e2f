/*
 * Shows a tutorial overlay that blocks the whole screen except one rectangle, marks that rectangle
 * with a hand icon and a tip bubble, and undoes all of it on hide. Start caches the original
 * placement of four block transforms and four cover-mesh corner vertices, along with the mesh's
 * extent. ToShow converts two screen corners into the guide root's local space, sizes the blocks
 * around the hole and moves the mesh corners. ToHide writes the cached values back.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Prefab;
using UnityEngine;

public class ProcGuideControl : MonoBehaviour
{
    #region Unity属性
    [SerializeField]
    private Camera m_MainCamera;
    [SerializeField]
    private Transform m_GuideRoot;
    [SerializeField]
    private MeshFilter m_CoverMesh;
    [SerializeField]
    private Transform m_HandNotice;
    [SerializeField]
    private Transform m_BlockTop;
    [SerializeField]
    private Transform m_BlockButtom;
    [SerializeField]
    private Transform m_BlockLeft;
    [SerializeField]
    private Transform m_BlockRight;
    #endregion

    #region 参数
    private float m_MeshWidth;
    private float m_MeshHeight;
    private Vector3 m_OriBlockPos_T = Vector3.zero;
    private Vector3 m_OriBlockScale_T = Vector3.one;
    private Vector3 m_OriBlockPos_B = Vector3.zero;
    private Vector3 m_OriBlockScale_B = Vector3.one;
    private Vector3 m_OriBlockPos_L = Vector3.zero;
    private Vector3 m_OriBlockScale_L = Vector3.one;
    private Vector3 m_OriBlockPos_R = Vector3.zero;
    private Vector3 m_OriBlockScale_R = Vector3.one;
    private Vector3 m_OriCoverPos_TL = Vector3.zero;
    private Vector3 m_OriCoverPos_TR = Vector3.zero;
    private Vector3 m_OriCoverPos_BL = Vector3.zero;
    private Vector3 m_OriCoverPos_BR = Vector3.zero;
    #endregion

    #region 属性
    /// <summary>
    /// Set in Awake and never cleared here; the static ShowGuide and HideGuide do nothing while it
    /// is null.
    /// </summary>
    private static ProcGuideControl s_ProcGuide = null;
    #endregion

    #region public方法
    public static void ShowGuide(Vector3 screenTL, Vector3 screenBR, BubblePos bubblePos, string bubbleTips)
    {
        if (s_ProcGuide != null)
        {
            s_ProcGuide.ToShow(screenTL, screenBR, bubblePos, bubbleTips);
        }
    }

    public static void HideGuide()
    {
        if (s_ProcGuide != null)
        {
            s_ProcGuide.ToHide();
        }
    }
    #endregion

    #region Unity周期
    private void Awake()
    {
        s_ProcGuide = this;
        DontDestroyOnLoad(this.gameObject);
        m_GuideRoot.gameObject.SetActive(false);
    }

    private void Start()
    {
        m_OriBlockPos_T = m_BlockTop.localPosition;
        m_OriBlockScale_T = m_BlockTop.localScale;
        m_OriBlockPos_B = m_BlockButtom.localPosition;
        m_OriBlockScale_B = m_BlockButtom.localScale;
        m_OriBlockPos_L = m_BlockLeft.localPosition;
        m_OriBlockScale_L = m_BlockLeft.localScale;
        m_OriBlockPos_R = m_BlockRight.localPosition;
        m_OriBlockScale_R = m_BlockRight.localScale;

        // Vertices 0 to 3 are treated as the hole's corners in the order top-left, bottom-right,
        // top-right, bottom-left; ToShow and ToHide write them in the same order.
        m_OriCoverPos_TL = m_CoverMesh.mesh.vertices[0];
        m_OriCoverPos_BR = m_CoverMesh.mesh.vertices[1];
        m_OriCoverPos_TR = m_CoverMesh.mesh.vertices[2];
        m_OriCoverPos_BL = m_CoverMesh.mesh.vertices[3];

        // The mesh's x extent comes from vertices 4 and 6 and its z extent from vertices 4 and 6
        // reversed; both are used to map local units into mesh units.
        m_MeshWidth = m_CoverMesh.mesh.vertices[6].x - m_CoverMesh.mesh.vertices[4].x;
        m_MeshHeight = m_CoverMesh.mesh.vertices[4].z - m_CoverMesh.mesh.vertices[6].z;
    }
    #endregion

    /// <summary>
    /// 显示新手引导
    /// </summary>
    private void ToShow(Vector3 screenTL, Vector3 screenBR, BubblePos bubblePos, string bubbleTips)
    {
        // Screen points go to world space through the main camera, then into the guide root's
        // local space; z is dropped so only the 2D rectangle counts.
        Vector3 tLUV = m_GuideRoot.InverseTransformPoint(m_MainCamera.ScreenToWorldPoint(screenTL));
        Vector3 bRUV = m_GuideRoot.InverseTransformPoint(m_MainCamera.ScreenToWorldPoint(screenBR));
        tLUV.z = 0;
        bRUV.z = 0;

        // The midpoint of the two corners anchors the hand, the tip bubble and the vertical
        // position of the side blocks.
        Vector3 bubblePosUV = (tLUV + bRUV) / 2;
        
        // 显示遮罩层
        m_GuideRoot.gameObject.SetActive(true);
        // 手
        m_HandNotice.localPosition = new Vector3(bubblePosUV.x + 30, bubblePosUV.y - 30, bubblePosUV.z);
        // 遮罩
        m_BlockTop.localPosition = m_OriBlockPos_T;
        // The top block's height grows as the hole's top edge drops, e.g. tLUV.y = 100 gives 720 -
        // 100 + 1 = 621.
        m_BlockTop.localScale = new Vector3(m_OriBlockScale_T.x, 720 - tLUV.y + 1, m_OriBlockScale_T.z);
        m_BlockButtom.localPosition = m_OriBlockPos_B;
        // bRUV.y is usually negative below the center, e.g. -50 gives 720 - 50 + 1 = 671.
        m_BlockButtom.localScale = new Vector3(m_OriBlockScale_B.x, 720 + bRUV.y + 1, m_OriBlockScale_B.z);
        m_BlockLeft.localPosition = new Vector3(m_OriBlockPos_L.x, bubblePosUV.y, m_OriBlockPos_L.z);
        // Both side blocks are exactly as tall as the hole, e.g. 100 - (-50) = 150, and centered
        // on its midpoint; their widths grow with the distance to the left and right edges.
        m_BlockLeft.localScale = new Vector3(1200 + tLUV.x + 1, (tLUV.y - bRUV.y), m_OriBlockScale_L.z);
        m_BlockRight.localPosition = new Vector3(m_OriBlockPos_R.x, bubblePosUV.y, m_OriBlockPos_R.z);
        m_BlockRight.localScale = new Vector3(1200 - bRUV.x + 1, (tLUV.y - bRUV.y), m_OriBlockScale_R.z);

        // Unity returns a copy of the vertex array, so the corners are edited in the copy and
        // assigned back.
        Vector3[] vPoint = m_CoverMesh.mesh.vertices;
        // Each corner is pushed 30 units outward, then scaled by mesh extent over 2400 or 1440,
        // e.g. width 10 and tLUV.x = -200 give (-230) * 10 / 2400 ≈ -0.958.
        float meshTLX = (tLUV.x - 30) * m_MeshWidth / 2400;
        float meshBRX = (bRUV.x + 30) * m_MeshWidth / 2400;
        float meshTLZ = (tLUV.y + 30) * m_MeshHeight / 1440;
        float meshBRZ = (bRUV.y - 30) * m_MeshHeight / 1440;
        // The original y of each corner is kept; the local y of the rectangle goes into the mesh's
        // z axis.
        vPoint[0] = new Vector3(meshTLX, m_OriCoverPos_TL.y, meshTLZ);
        vPoint[1] = new Vector3(meshBRX, m_OriCoverPos_BR.y, meshBRZ);
        vPoint[2] = new Vector3(meshBRX, m_OriCoverPos_TR.y, meshTLZ);
        vPoint[3] = new Vector3(meshTLX, m_OriCoverPos_BL.y, meshBRZ);
        m_CoverMesh.mesh.vertices = vPoint;

        // 气泡
        DynamicPrefabMgr.Instance.BubbleTips.Attach(
            m_GuideRoot, bubblePosUV, bubblePos, bubbleTips);
    }

    /// <summary>
    /// 隐藏新手引导
    /// </summary>
    private void ToHide()
    {
        // The restore runs only while the overlay is visible, so repeated hides are harmless.
        if (m_GuideRoot.gameObject.activeSelf)
        {
            m_HandNotice.localPosition = Vector3.zero;
            m_BlockTop.localPosition = m_OriBlockPos_T;
            m_BlockTop.localScale = m_OriBlockScale_T;
            m_BlockButtom.localPosition = m_OriBlockPos_B;
            m_BlockButtom.localScale = m_OriBlockScale_B;
            m_BlockLeft.localPosition = m_OriBlockPos_L;
            m_BlockLeft.localScale = m_OriBlockScale_L;
            m_BlockRight.localPosition = m_OriBlockPos_R;
            m_BlockRight.localScale = m_OriBlockScale_R;

            Vector3[] vPoint = m_CoverMesh.mesh.vertices;
            vPoint[0] = m_OriCoverPos_TL;
            vPoint[1] = m_OriCoverPos_BR;
            vPoint[2] = m_OriCoverPos_TR;
            vPoint[3] = m_OriCoverPos_BL;
            m_CoverMesh.mesh.vertices = vPoint;

            DynamicPrefabMgr.Instance.BubbleTips.Detach();
            m_GuideRoot.gameObject.SetActive(false);
        }
    }
}
