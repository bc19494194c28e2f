// Stand-in for the engine's cameras, renderers, meshes, materials, shaders and textures: they hold what is set and draw nothing.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        static List<Camera> s_All = new List<Camera>();

        public Camera()
        {
            fieldOfView = 60f;
            nearClipPlane = 0.3f;
            farClipPlane = 1000f;
            orthographicSize = 5f;
            depth = 0f;
            cullingMask = -1;
            rect = new Rect(0f, 0f, 1f, 1f);
            aspect = (float)Screen.width / Screen.height;
            s_All.Add(this);
        }

        public static Camera main
        {
            get
            {
                foreach (Camera c in s_All.ToArray())
                {
                    if (c == null)
                    {
                        s_All.Remove(c);
                        continue;
                    }
                    if (c.isActiveAndEnabled && c.gameObject.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Unity's Camera.current is the camera now rendering and is null outside rendering events;
        /// this stub always returns the same camera as main.
        /// </summary>
        public static Camera current { get { return main; } }

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> r = new List<Camera>();
                foreach (Camera c in s_All)
                {
                    if (c != null && c.isActiveAndEnabled)
                    {
                        r.Add(c);
                    }
                }
                return r.ToArray();
            }
        }

        public static int allCamerasCount { get { return allCameras.Length; } }

        public float fieldOfView { get; set; }
        public float nearClipPlane { get; set; }
        public float farClipPlane { get; set; }
        public float orthographicSize { get; set; }
        public bool orthographic { get; set; }
        public bool isOrthoGraphic { get { return orthographic; } set { orthographic = value; } }
        public float depth { get; set; }
        public float aspect { get; set; }
        public int cullingMask { get; set; }
        public int eventMask { get; set; }
        public Color backgroundColor { get; set; }
        public CameraClearFlags clearFlags { get; set; }
        public Rect rect { get; set; }
        public Rect pixelRect
        {
            get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
            set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
        }
        public float pixelWidth { get { return pixelRect.width; } }
        public float pixelHeight { get { return pixelRect.height; } }
        public RenderTexture targetTexture { get; set; }
        public TransparencySortMode transparencySortMode { get; set; }
        public bool useOcclusionCulling { get; set; }
        public bool hdr { get; set; }
        public RenderingPath renderingPath { get; set; }
        public DepthTextureMode depthTextureMode { get; set; }
        public float[] layerCullDistances { get; set; }
        /// <summary>
        /// The getter returns the transform's world-to-local matrix and the setter ignores its
        /// value; Unity's matrix negates z, since its camera space looks down -z.
        /// </summary>
        public Matrix4x4 worldToCameraMatrix { get { return transform.worldToLocalMatrix; } set { } }
        public Matrix4x4 cameraToWorldMatrix { get { return transform.localToWorldMatrix; } }
        /// <summary>
        /// This stays zero until it is set, and nothing derives it from fieldOfView or the clip
        /// planes as Unity does; ResetProjectionMatrix leaves it alone.
        /// </summary>
        public Matrix4x4 projectionMatrix { get; set; }

        /// <summary>
        /// Render and the replacement-shader methods are empty here, while Unity draws the camera's
        /// view with them.
        /// </summary>
        public void Render() { }
        public void ResetAspect() { aspect = (float)Screen.width / Screen.height; }
        public void ResetProjectionMatrix() { }
        public void RenderWithShader(Shader shader, string replacementTag) { }
        public void SetReplacementShader(Shader shader, string replacementTag) { }
        public void ResetReplacementShader() { }
        public void CopyFrom(Camera other)
        {
            if (other == null)
            {
                return;
            }
            fieldOfView = other.fieldOfView;
            nearClipPlane = other.nearClipPlane;
            farClipPlane = other.farClipPlane;
            orthographicSize = other.orthographicSize;
            orthographic = other.orthographic;
            depth = other.depth;
            cullingMask = other.cullingMask;
            backgroundColor = other.backgroundColor;
            clearFlags = other.clearFlags;
            rect = other.rect;
        }

        // Screen <-> world mapping: orthographic cameras map the screen onto orthographicSize; perspective ones use fieldOfView.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformPoint(position);
            float halfH, halfW;
            if (orthographic)
            {
                halfH = orthographicSize;
            }
            else
            {
                float z = local.z == 0f ? 1f : local.z;
                halfH = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
            }
            halfW = halfH * aspect;
            return new Vector3(local.x / (2f * halfW) + 0.5f, local.y / (2f * halfH) + 0.5f, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfH;
            if (orthographic)
            {
                halfH = orthographicSize;
            }
            else
            {
                halfH = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * position.z;
            }
            float halfW = halfH * aspect;
            return transform.TransformPoint(new Vector3((position.x - 0.5f) * 2f * halfW, (position.y - 0.5f) * 2f * halfH, position.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return ViewportToScreenPoint(WorldToViewportPoint(position));
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(position));
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 dir = orthographic ? transform.forward : (origin - transform.position);
            return new Ray(origin, dir);
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            return ScreenPointToRay(ViewportToScreenPoint(position));
        }
    }

    public enum CameraClearFlags
    {
        Skybox = 1,
        Color = 2,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
    }

    public enum TransparencySortMode
    {
        Default = 0,
        Perspective = 1,
        Orthographic = 2
    }

    public enum RenderingPath
    {
        UsePlayerSettings = -1,
        VertexLit = 0,
        Forward = 1,
        DeferredLighting = 2
    }

    [Flags]
    public enum DepthTextureMode
    {
        None = 0,
        Depth = 1,
        DepthNormals = 2
    }

    public class Renderer : Component
    {
        Material[] m_Materials = new Material[] { new Material((Shader)null) };
        bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        /// <summary>
        /// In Unity isVisible means some camera sees the renderer; here it only needs the renderer
        /// enabled and its object active in the hierarchy.
        /// </summary>
        public bool isVisible { get { return m_Enabled && gameObject.activeInHierarchy; } }
        public bool castShadows { get; set; }
        public bool receiveShadows { get; set; }
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get; set; }
        public int lightmapIndex { get; set; }
        public bool useLightProbes { get; set; }
        /// <summary>
        /// Unity bounds the drawn mesh in world space; this stub centres a box the size of the
        /// transform's lossyScale on its position.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }

        /// <summary>
        /// Unity's material getter copies the shared material for this renderer on first use; here
        /// material, sharedMaterial, materials and sharedMaterials all reach one stored array.
        /// </summary>
        public Material material
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                if (m_Materials.Length == 0)
                {
                    m_Materials = new Material[1];
                }
                m_Materials[0] = value;
            }
        }

        public Material sharedMaterial
        {
            get { return material; }
            set { material = value; }
        }

        public Material[] materials
        {
            get { return m_Materials; }
            set { m_Materials = value ?? new Material[0]; }
        }

        public Material[] sharedMaterials
        {
            get { return m_Materials; }
            set { m_Materials = value ?? new Material[0]; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; }
        public Transform rootBone { get; set; }
        public bool updateWhenOffscreen { get; set; }
        public SkinQuality quality { get; set; }
        public Bounds localBounds { get; set; }

        /// <summary>
        /// This is empty, so the mesh passed in is unchanged; Unity writes the current skinned pose
        /// into it.
        /// </summary>
        public void BakeMesh(Mesh mesh)
        {
        }
    }

    public enum SkinQuality
    {
        Auto = 0,
        Bone1 = 1,
        Bone2 = 2,
        Bone4 = 4
    }

    public class LineRenderer : Renderer
    {
        public bool useWorldSpace { get; set; }
        /// <summary>
        /// These four do nothing here, while Unity stores and draws the points, widths and colours.
        /// </summary>
        public void SetVertexCount(int count) { }
        public void SetPosition(int index, Vector3 position) { }
        public void SetWidth(float start, float end) { }
        public void SetColors(Color start, Color end) { }
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; }
        public float startWidth { get; set; }
        public float endWidth { get; set; }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
        public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
    }

    public sealed class Mesh : Object
    {
        public Mesh()
        {
            vertices = new Vector3[0];
            normals = new Vector3[0];
            uv = new Vector2[0];
            uv2 = new Vector2[0];
            colors = new Color[0];
            colors32 = new Color32[0];
            triangles = new int[0];
            tangents = new Vector4[0];
            boneWeights = new BoneWeight[0];
            bindposes = new Matrix4x4[0];
        }

        /// <summary>
        /// Unity's array getters return copies that must be assigned back; these auto-properties
        /// hand out the stored array itself.
        /// </summary>
        public Vector3[] vertices { get; set; }
        public Vector3[] normals { get; set; }
        public Vector2[] uv { get; set; }
        public Vector2[] uv1 { get { return uv2; } set { uv2 = value; } }
        public Vector2[] uv2 { get; set; }
        public Color[] colors { get; set; }
        public Color32[] colors32 { get; set; }
        public int[] triangles { get; set; }
        public Vector4[] tangents { get; set; }
        public BoneWeight[] boneWeights { get; set; }
        public Matrix4x4[] bindposes { get; set; }
        public int vertexCount { get { return vertices.Length; } }
        public int subMeshCount { get; set; }
        public Bounds bounds { get; set; }

        /// <summary>
        /// Unity's Clear empties every vertex attribute; here normals, uv, colors and the rest keep
        /// their arrays.
        /// </summary>
        public void Clear()
        {
            vertices = new Vector3[0];
            triangles = new int[0];
        }

        public void RecalculateBounds() { }
        public void RecalculateNormals() { }
        public void Optimize() { }
        public void MarkDynamic() { }
        /// <summary>
        /// The submesh index is ignored, so every submesh shares one triangles array, unlike
        /// Unity's separate list for each submesh.
        /// </summary>
        public int[] GetTriangles(int submesh) { return triangles; }
        public void SetTriangles(int[] tris, int submesh) { triangles = tris; }
        public int[] GetIndices(int submesh) { return triangles; }

        /// <summary>
        /// All three overloads are empty and the mesh stays as it was; Unity fills it from the
        /// combine instances.
        /// </summary>
        public void CombineMeshes(CombineInstance[] combine)
        {
        }

        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes)
        {
        }

        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public int subMeshIndex { get; set; }
        public Matrix4x4 transform { get; set; }
    }

    public struct BoneWeight
    {
        public float weight0 { get; set; }
        public float weight1 { get; set; }
        public float weight2 { get; set; }
        public float weight3 { get; set; }
        public int boneIndex0 { get; set; }
        public int boneIndex1 { get; set; }
        public int boneIndex2 { get; set; }
        public int boneIndex3 { get; set; }
    }

    public class Material : Object
    {
        Dictionary<string, object> m_Props = new Dictionary<string, object>();

        public Material(Shader shader)
        {
            this.shader = shader;
            color = Color.white;
        }

        public Material(Material source)
        {
            if (source != null)
            {
                shader = source.shader;
                m_Props = new Dictionary<string, object>(source.m_Props);
                name = source.name;
            }
        }

        public Material(string contents)
        {
            color = Color.white;
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; }
        public int passCount { get { return 1; } }
        public string[] shaderKeywords { get; set; }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public Vector2 mainTextureOffset
        {
            get { return GetTextureOffset("_MainTex"); }
            set { SetTextureOffset("_MainTex", value); }
        }

        public Vector2 mainTextureScale
        {
            get { return GetTextureScale("_MainTex"); }
            set { SetTextureScale("_MainTex", value); }
        }

        T Get<T>(string name, T def)
        {
            object v;
            return m_Props.TryGetValue(name, out v) && v is T ? (T)v : def;
        }

        /// <summary>
        /// This is always true, whereas Unity returns false for a property the shader lacks.
        /// </summary>
        public bool HasProperty(string propertyName) { return true; }
        public void SetColor(string propertyName, Color color) { m_Props[propertyName] = color; }
        public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
        public void SetFloat(string propertyName, float value) { m_Props[propertyName] = value; }
        public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
        public void SetInt(string propertyName, int value) { m_Props[propertyName] = value; }
        public int GetInt(string propertyName) { return Get(propertyName, 0); }
        public void SetVector(string propertyName, Vector4 vector) { m_Props[propertyName] = vector; }
        public Vector4 GetVector(string propertyName) { return Get(propertyName, Vector4.zero); }
        public void SetTexture(string propertyName, Texture texture) { m_Props[propertyName] = texture; }
        public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
        public void SetMatrix(string propertyName, Matrix4x4 matrix) { m_Props[propertyName] = matrix; }
        public void SetTextureOffset(string propertyName, Vector2 offset) { m_Props[propertyName + "_ST_offset"] = offset; }
        public Vector2 GetTextureOffset(string propertyName) { return Get(propertyName + "_ST_offset", Vector2.zero); }
        public void SetTextureScale(string propertyName, Vector2 scale) { m_Props[propertyName + "_ST_scale"] = scale; }
        public Vector2 GetTextureScale(string propertyName) { return Get(propertyName + "_ST_scale", Vector2.one); }
        public void EnableKeyword(string keyword) { }
        public void DisableKeyword(string keyword) { }
        public void SetPass(int pass) { }
        public void CopyPropertiesFromMaterial(Material mat)
        {
            if (mat != null)
            {
                m_Props = new Dictionary<string, object>(mat.m_Props);
            }
        }
    }

    public sealed class Shader : Object
    {
        /// <summary>
        /// Unity returns null for an unknown name; this stub makes a new Shader with that name on
        /// every call.
        /// </summary>
        public static Shader Find(string name)
        {
            Shader s = new Shader();
            s.name = name;
            return s;
        }

        public bool isSupported { get { return true; } }
        public int maximumLOD { get; set; }
        public static int globalMaximumLOD { get; set; }
        public static int PropertyToID(string name) { return name.GetHashCode(); }
        public static void SetGlobalColor(string propertyName, Color color) { }
        public static void SetGlobalFloat(string propertyName, float value) { }
        public static void SetGlobalTexture(string propertyName, Texture tex) { }
        public static void SetGlobalVector(string propertyName, Vector4 vec) { }
        public static void WarmupAllShaders() { }
    }

    public class Texture : Object
    {
        int m_Width;
        int m_Height;

        public virtual int width { get { return m_Width; } set { m_Width = value; } }
        public virtual int height { get { return m_Height; } set { m_Height = value; } }
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
        public int anisoLevel { get; set; }
        public float mipMapBias { get; set; }
        public Vector2 texelSize { get { return new Vector2(m_Width > 0 ? 1f / m_Width : 0f, m_Height > 0 ? 1f / m_Height : 0f); } }
        public static int masterTextureLimit { get; set; }

        public IntPtr GetNativeTexturePtr() { return IntPtr.Zero; }
        public int GetNativeTextureID() { return 0; }
    }

    public sealed class Texture2D : Texture
    {
        Color[] m_Pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false)
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            this.format = format;
            m_Pixels = new Color[Math.Max(0, width * height)];
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height, format, mipmap)
        {
        }

        public TextureFormat format { get; private set; }
        public int mipmapCount { get { return 1; } }
        /// <summary>
        /// Each call makes a new 4x4 texture of default Color pixels, all zero (clear), not white
        /// or black as in Unity.
        /// </summary>
        public static Texture2D whiteTexture { get { return new Texture2D(4, 4); } }
        public static Texture2D blackTexture { get { return new Texture2D(4, 4); } }

        /// <summary>
        /// Out-of-range coordinates give Color.clear here, whereas Unity clamps or repeats them
        /// according to wrapMode.
        /// </summary>
        public Color GetPixel(int x, int y)
        {
            if (x < 0 || y < 0 || x >= width || y >= height)
            {
                return Color.clear;
            }
            return m_Pixels[y * width + x];
        }

        /// <summary>
        /// There is no filtering here: u=0.5 on a width of 4 truncates to x=2, and u=1 lands out of
        /// range and gives clear; Unity blends neighbouring pixels.
        /// </summary>
        public Color GetPixelBilinear(float u, float v)
        {
            return GetPixel((int)(u * width), (int)(v * height));
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height)
            {
                m_Pixels[y * width + x] = color;
            }
        }

        public Color[] GetPixels() { return (Color[])m_Pixels.Clone(); }
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            Color[] r = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
            {
                for (int i = 0; i < blockWidth; i++)
                {
                    r[j * blockWidth + i] = GetPixel(x + i, y + j);
                }
            }
            return r;
        }

        public void SetPixels(Color[] colors)
        {
            if (colors != null)
            {
                Array.Copy(colors, m_Pixels, Math.Min(colors.Length, m_Pixels.Length));
            }
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int j = 0; j < blockHeight; j++)
            {
                for (int i = 0; i < blockWidth; i++)
                {
                    SetPixel(x + i, y + j, colors[j * blockWidth + i]);
                }
            }
        }

        public Color32[] GetPixels32()
        {
            Color32[] r = new Color32[m_Pixels.Length];
            for (int i = 0; i < r.Length; i++)
            {
                r[i] = m_Pixels[i];
            }
            return r;
        }

        public void SetPixels32(Color32[] colors)
        {
            for (int i = 0; i < colors.Length && i < m_Pixels.Length; i++)
            {
                m_Pixels[i] = colors[i];
            }
        }

        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

        public bool Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            m_Pixels = new Color[Math.Max(0, width * height)];
            return true;
        }

        public bool Resize(int width, int height, TextureFormat format, bool hasMipMap)
        {
            this.format = format;
            return Resize(width, height);
        }

        /// <summary>
        /// Both overloads do nothing, so the pixels are unchanged; Unity copies them from the
        /// active render target.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }

        /// <summary>
        /// This only checks that data is non-empty, and size and pixels stay as they were, whereas
        /// Unity decodes the image and resizes the texture to it.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            return data != null && data.Length > 0;
        }

        public void LoadRawTextureData(byte[] data) { }
        /// <summary>
        /// The pixels as a PNG (8-bit RGBA, top row first); a pixel never drawn is clear.
        /// </summary>
        public byte[] EncodeToPNG()
        {
            byte[] rows = new byte[height * (width * 4 + 1)];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    Color32 c = m_Pixels[(height - 1 - y) * width + x];
                    int i = y * (width * 4 + 1) + 1 + x * 4;
                    rows[i] = c.r;
                    rows[i + 1] = c.g;
                    rows[i + 2] = c.b;
                    rows[i + 3] = c.a;
                }
            }
            MemoryStream idat = new MemoryStream();
            using (ZLibStream z = new ZLibStream(idat, CompressionLevel.Fastest, true))
            {
                z.Write(rows, 0, rows.Length);
            }
            byte[] ihdr = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(ihdr, width);
            BinaryPrimitives.WriteInt32BigEndian(ihdr.AsSpan(4), height);
            ihdr[8] = 8;
            ihdr[9] = 6;
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            WritePngChunk(png, "IHDR", ihdr);
            WritePngChunk(png, "IDAT", idat.ToArray());
            WritePngChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WritePngChunk(MemoryStream png, string type, byte[] data)
        {
            byte[] chunk = new byte[data.Length + 12];
            BinaryPrimitives.WriteInt32BigEndian(chunk, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, chunk, 4);
            data.CopyTo(chunk, 8);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < chunk.Length - 4; i++)
            {
                crc ^= chunk[i];
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            BinaryPrimitives.WriteUInt32BigEndian(chunk.AsSpan(chunk.Length - 4), ~crc);
            png.Write(chunk, 0, chunk.Length);
        }

        /// <summary>
        /// Both JPG encoders return an empty array, unlike Unity's, which return the encoded image.
        /// </summary>
        public byte[] EncodeToJPG() { return new byte[0]; }
        public byte[] EncodeToJPG(int quality) { return new byte[0]; }
        public void Compress(bool highQuality) { }
    }

    public sealed class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
        }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth)
        {
            this.format = format;
        }

        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public bool isPowerOfTwo { get; set; }
        public int antiAliasing { get; set; }
        public static RenderTexture active { get; set; }

        public bool Create() { return true; }
        public void Release() { }
        public bool IsCreated() { return true; }
        public void DiscardContents() { }

        /// <summary>
        /// Every call builds a new texture and ReleaseTemporary does nothing, while Unity reuses
        /// textures from a pool.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height)
        {
            return new RenderTexture(width, height, 0);
        }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer)
        {
            return new RenderTexture(width, height, depthBuffer);
        }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
        {
            return new RenderTexture(width, height, depthBuffer, format);
        }

        public static void ReleaseTemporary(RenderTexture temp) { }
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0,
        Depth = 1,
        ARGBHalf = 2,
        RGB565 = 4,
        ARGB4444 = 5,
        ARGB1555 = 6,
        Default = 7,
        DefaultHDR = 9
    }

    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1,
        Trilinear = 2
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1
    }

    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
        RGB565 = 7,
        DXT1 = 10,
        DXT5 = 12,
        RGBA4444 = 13,
        BGRA32 = 14,
        PVRTC_RGB2 = 30,
        PVRTC_RGBA2 = 31,
        PVRTC_RGB4 = 32,
        PVRTC_RGBA4 = 33,
        ETC_RGB4 = 34,
        ATC_RGB4 = 35,
        ATC_RGBA8 = 36
    }

    public enum PrimitiveType
    {
        Sphere = 0,
        Capsule = 1,
        Cylinder = 2,
        Cube = 3,
        Plane = 4,
        Quad = 5
    }

    public class Light : Behaviour
    {
        public Light()
        {
            color = Color.white;
            intensity = 1f;
            range = 10f;
            spotAngle = 30f;
            cullingMask = -1;
        }

        public LightType type { get; set; }
        public Color color { get; set; }
        public float intensity { get; set; }
        public float range { get; set; }
        public float spotAngle { get; set; }
        public int cullingMask { get; set; }
        public LightShadows shadows { get; set; }
        public float shadowStrength { get; set; }
        public LightRenderMode renderMode { get; set; }
        public Texture cookie { get; set; }
    }

    public enum LightType
    {
        Spot = 0,
        Directional = 1,
        Point = 2,
        Area = 3
    }

    public enum LightRenderMode
    {
        Auto = 0,
        ForcePixel = 1,
        ForceVertex = 2
    }

    public enum LightShadows
    {
        None = 0,
        Hard = 1,
        Soft = 2
    }

    public sealed class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; }
        public static float fogDensity { get; set; }
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; }
        public static FogMode fogMode { get; set; }
        public static Color ambientLight { get; set; }
        public static Material skybox { get; set; }
    }

    public enum FogMode
    {
        Linear = 1,
        Exponential = 2,
        ExponentialSquared = 3
    }
}
