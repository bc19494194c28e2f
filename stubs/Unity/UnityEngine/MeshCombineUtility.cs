// Stand-in for the engine's Standard Assets script MeshCombineUtility (global namespace): joins the meshes' vertices
// and triangles, each vertex moved by its instance's matrix.
using System.Collections.Generic;
using UnityEngine;

public class MeshCombineUtility
{
    public struct MeshInstance
    {
        public Mesh mesh;
        public int subMeshIndex;
        public Matrix4x4 transform;
    }

    /// <summary>
    /// generateStrips is ignored and only positions, uv and triangles are kept, whereas the
    /// Standard Assets script also copies normals, tangents and colours.
    /// </summary>
    public static Mesh Combine(MeshInstance[] combines, bool generateStrips)
    {
        List<Vector3> vertices = new List<Vector3>();
        List<Vector2> uv = new List<Vector2>();
        List<int> triangles = new List<int>();
        foreach (MeshInstance c in combines)
        {
            if (c.mesh == null)
            {
                continue;
            }
            int offset = vertices.Count;
            foreach (Vector3 v in c.mesh.vertices)
            {
                vertices.Add(c.transform.MultiplyPoint(v));
            }
            uv.AddRange(c.mesh.uv);
            foreach (int t in c.mesh.GetTriangles(c.subMeshIndex))
            {
                triangles.Add(t + offset);
            }
        }
        Mesh mesh = new Mesh();
        mesh.name = "Combined Mesh";
        mesh.vertices = vertices.ToArray();
        mesh.uv = uv.ToArray();
        mesh.triangles = triangles.ToArray();
        return mesh;
    }
}
