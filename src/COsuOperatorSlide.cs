/*
 * Turns a slider's control points into a sampled curve, a ribbon-shaped body mesh and an arrow
 * mesh at the curve's end, and later gives positions along that curve. InitOsuSlide stores the
 * control points and length and must run before PrepareGameObject, which samples the curve into
 * m_points and builds both meshes. PrepareGameObject also sets m_t, the fraction of the slide
 * covered by one segment. GetSliderLerp later uses m_points and m_t to give a local position along
 * the slider for a normalized time.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ɨͼslider
/// </summary>
public class COsuOperatorSlide : COsuOperator
{
    /// <summary>
    /// ɨͼslider߹յ
    /// </summary>
    private Vector2[] m_notes;
    /// <summary>
    /// ɨͼsliderܳ
    /// </summary>
    private float m_fLength;

    /// <summary>
    /// ɨͼslideOͼ
    /// </summary>
    private GameObject m_go;

    public GameObject gameObject
    {
        get 
        {
            return m_go;
        }
        set
        {
            m_go = value;
        }
    }
    /// <summary>
    /// ȡõ
    /// </summary>
    private Vector2[] m_points;

    public COsuOperatorSlide()
        :
        base(EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_SLIDE)
    { }

    /// <summary>
    /// Copies the control points into an array, so later changes to the caller's list do not affect
    /// this slider.
    /// </summary>
    public void InitOsuSlide(List<Vector2> notes, float fLength)
    {
        m_notes = notes.ToArray();
        m_fLength = fLength;
    }

    /// <summary>
    /// ͼλͼг
    /// </summary>
    public void PrepareGameObject(GameObject go)
    {
        m_go = go;

        // The sample count is the integer part of the length divided by 4 using integer division.
        // For example, a length of 203.7 gives 203 / 4 = 50 points, which Bezier2D fills along the
        // curve.
        COsuSliderMono mono = go.GetComponent<COsuSliderMono>();

        //мɶòŵ
        m_points = new Vector2[(int)m_fLength / 4];

        //·ʱõ
        BezierCurve.Bezier2D(m_notes, m_points);

        //ͼλȥͼλΪ0
        Position = m_points[0];
        // Position takes the first sampled point, and every point is then shifted by it. Point 0
        // becomes (0,0), so the meshes, the arrow and the moving head are all local to the
        // slider's start.
        for (int i = 0; i < m_points.Length; ++i)
        {
            m_points[i].x -= Position.x;
            m_points[i].y -= Position.y;
        }

        // mesh vertices.
        Vector3[] vertices = new Vector3[m_points.Length * 2];
        // mesh unvs.
        Vector2[] uvs = new Vector2[m_points.Length * 2];
        // mesh normals
        Vector3[] normals = new Vector3[m_points.Length * 2];

        //˫ͼ
        float fBounderWdith = 10f;
        // For each segment, the unit perpendicular of that segment is scaled by ±10 to place a
        // left and a right edge vertex beside its end point. Vertex pair n (indices 2n and 2n+1)
        // belongs to point n, so the ribbon is 20 units wide.
        for (int i = 0; i < m_points.Length - 1; ++i)
        {
            //һڶρ
            int j = i + 1;

            //õǰڶε
            Vector2 boudner = RotateAndnormalized(m_points[i] - m_points[j]);
            //Ҳҵ
            Vector2 boudner2 = boudner * -1 * fBounderWdith;
            //ߵ
            boudner *= fBounderWdith;

            //˵
            if (i == 0)
            {
                // The first pair has no segment of its own, so it borrows the perpendicular of
                // segment 0.
                vertices[0].x = m_points[0].x + boudner.x;
                vertices[0].y = m_points[0].y + boudner.y;

                vertices[1].x = m_points[0].x + boudner2.x;
                vertices[1].y = m_points[0].y + boudner2.y;
            }

            //㷨ܵģ㣬Ϊڴ㣬д㣬
            int k0 = (i + 1) * 2;
            int k1 = k0 + 1;
            // Pair j is written from segment i's perpendicular. For 50 points, segment 48 writes
            // indices 98 and 99, which are the last two of the 100 vertices.
            vertices[k0].x = m_points[j].x + boudner.x;
            vertices[k0].y = m_points[j].y + boudner.y;
            vertices[k1].x = m_points[j].x + boudner2.x;
            vertices[k1].y = m_points[j].y + boudner2.y;
        }

        // normal system the direction is back.
        for (int i = 0; i < normals.Length; ++i)
        {
            // All vertices face -z, and z itself stays 0.
            normals[i] = Vector3.back;
        }

        //uv 
        Vector2[] vUnvPoint = new Vector2[4]
        {
           new Vector2(0f,0f),
           new Vector2(0f,1f),
           new Vector2(1f,0f),
           new Vector2(1f,1f)
        };
        // The four UVs repeat every four vertices, so consecutive point pairs alternate between
        // u=0 and u=1. The left edge always gets v=0 and the right edge v=1, so the texture tiles
        // once per two segments.
        for (int uvi = 0; uvi < uvs.Length; ++uvi)
        {
            int nIndex = uvi % 4;
            uvs[uvi] = vUnvPoint[nIndex];
        }

        //м8byte(0~7)ͼξܹصд
        int verticeslength = vertices.Length;
        // Each pair of neighbouring point pairs forms one quad of two triangles. For 100 vertices
        // that is (50 - 1) * 6 = 294 indices, filled by 49 loop passes with i = 0, 2, …, 96.
        int nTriangleCount = ((verticeslength >> 1) - 1) * 6;
        int[] triangles = new int[nTriangleCount];
        int ntricounter = 0;
        for (int i = 0; i < verticeslength - 3; i += 2)
        {
            // The triangles of a quad are (i, i+1, i+2) and (i+2, i+1, i+3). They share the
            // diagonal between the right vertex of this pair and the left vertex of the next.
            triangles[ntricounter++] = i;
            triangles[ntricounter++] = i + 1;
            triangles[ntricounter++] = i + 2;

            triangles[ntricounter++] = i + 2;
            triangles[ntricounter++] = i + 1;
            triangles[ntricounter++] = i + 3;
        }

        // create mesh for slider
        Mesh mesh = new Mesh();
        mesh.vertices = vertices;
        mesh.triangles = triangles;
        mesh.uv = uvs;
        mesh.normals = normals;
        mesh.name = "SliderMesh";
        // A new Mesh is created on every call and assigned as the shared mesh of the body filter.
        mono.BodyMeshFilter.sharedMesh = mesh;

        // arrow
        mesh = new Mesh();
        // The arrow is a 10-by-10 quad centred on its origin, using half the ribbon width on each
        // side.
        float tmpSize = fBounderWdith / 2;
        mesh.vertices = new Vector3[]{
            new Vector3(-tmpSize,-tmpSize,0f),
            new Vector3(-tmpSize,tmpSize,0f),
            new Vector3(tmpSize,-tmpSize,0f),
            new Vector3(tmpSize,tmpSize,0f)
        };

        mesh.uv = new Vector2[]{
            new Vector2(0f,0f),
            new Vector2(0f,1f),
            new Vector2(1f,0f),
            new Vector2(1f,1f),
        };

        mesh.triangles = new int[] { 0, 1, 2, 2, 1, 3 };

        mesh.normals = new Vector3[]{
            Vector3.back,
            Vector3.back,
            Vector3.back,
            Vector3.back
        };

        mesh.name = "ArrowMesh";
        mono.ArrowMeshFilter.sharedMesh = mesh;

        //ͷıͼķ
        float factor = Vector2.Angle(Vector2.up, vertices[vertices.Length - 2] - vertices[vertices.Length - 1]) - 180;
        // The preceding line gives factor as the unsigned angle between up and the vector from the
        // last right-edge vertex to the last left-edge vertex, minus 180, so it always lies in
        // -180..0. That value becomes the arrow's z rotation, and the arrow is scaled 4x and
        // placed on the last point at z 0.1.
        mono.Arrows.transform.localScale = new Vector3(4f, 4f, 0f);
        mono.Arrows.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, factor));
        mono.Arrows.transform.localPosition = new Vector3(m_points[m_points.Length - 1].x, m_points[m_points.Length - 1].y, 0.1f);

        ///֮ǰδΪ˱εͼ
        ///Ϊѡ֣߼β壬䲻
        ///˴ڸ߼ݺʵֱ߼ɿ
        m_go.SetActive(false);

        // This is the share of normalized time one segment takes. With 50 points, m_t = 1/49.
        m_t = 1f / (m_points.Length - 1f);
    }

    /// <summary>
    /// ȡһת90ȡλƫ
    /// </summary>
    private Vector2 RotateAndnormalized(Vector2 s)
    {
        // Rotates the vector 90° counter-clockwise, (x, y) → (-y, x), then returns it with unit
        // length.
        Vector2 ret = Vector2.zero;

        ret.x = s.y * -1;
        ret.y = s.x;

        return ret.normalized;
    }
    /// <summary>
    /// ʱ
    /// </summary>
    private float m_t;
    /// <summary>
    /// ˷λõslider
    /// </summary>
    /// <param name="t">timeֵڸߵʱ</param>
    public Vector2 GetSliderLerp(float t)
    {
        //ɫڶ飬tôݣһɫʱڻȡ1СڵڶҲ
        float frames = t / m_t;
        // frames counts whole and partial segments covered. With m_t = 1/49 and t = 0.5, frames =
        // 24.5, so index 24 is used.
        int index = Mathf.FloorToInt(frames);
        //Խ
        if (index >= m_points.Length - 1)
        {
            // A t of 1 or more lands on or past the last segment and returns the end point.
            return m_points[m_points.Length - 1];
        }

        // The fraction inside the segment picks the spot between the two neighbouring samples. In
        // the example above, 24.5 - 24 = 0.5 gives the midpoint of points 24 and 25.
        return Vector2.Lerp(m_points[index], m_points[index + 1], frames - index);
    }
}
