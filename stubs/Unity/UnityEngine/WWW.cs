// Stand-in for the engine's UnityEngine.WWW and WWWForm: file:// read from disk and http://127.0.0.1 (loopback only)
// fetched synchronously at construction, so isDone is true at once. Other hosts answer with an error (no network).
// texture, audioClip and assetBundle are blank placeholders (art is not in the repository); a missing local music
// file loads blank without an error.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient();
        string m_Url;
        byte[] m_Bytes = new byte[0];
        string m_Error;
        Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>();
        AssetBundle m_AssetBundle;

        public WWW(string url) : this(url, null, (Dictionary<string, string>)null)
        {
        }

        public WWW(string url, WWWForm form) : this(url, form != null ? form.data : null, form != null ? form.headers : null)
        {
        }

        public WWW(string url, byte[] postData) : this(url, postData, (Dictionary<string, string>)null)
        {
        }

        public WWW(string url, byte[] postData, Hashtable headers) : this(url, postData, ToDictionary(headers))
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            m_Url = url;
            Fetch(postData, headers);
        }

        // Music is art, not in the repository: a missing music file loads as a blank clip (no error).
        static bool IsMusic(string path)
        {
            string ext = Path.GetExtension(path).ToLowerInvariant();
            return Array.IndexOf(new string[] { ".smp", ".ogg", ".mp3", ".wav" }, ext) >= 0;
        }

        static Dictionary<string, string> ToDictionary(Hashtable h)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            if (h != null)
            {
                foreach (DictionaryEntry e in h)
                {
                    d[e.Key.ToString()] = e.Value != null ? e.Value.ToString() : "";
                }
            }
            return d;
        }

        void Fetch(byte[] postData, Dictionary<string, string> headers)
        {
            if (string.IsNullOrEmpty(m_Url))
            {
                m_Error = "empty url";
                return;
            }
            Uri uri;
            if (!Uri.TryCreate(m_Url, UriKind.Absolute, out uri))
            {
                if (File.Exists(m_Url))
                {
                    m_Bytes = File.ReadAllBytes(m_Url);
                }
                else if (!IsMusic(m_Url))
                {
                    m_Error = "Couldn't open file " + m_Url;
                }
                return;
            }
            if (uri.IsFile)
            {
                string path = uri.LocalPath;
                if (File.Exists(path))
                {
                    m_Bytes = File.ReadAllBytes(path);
                }
                else if (!IsMusic(path))
                {
                    m_Error = "Couldn't open file " + path;
                }
                return;
            }
            if ((uri.Scheme == "http" || uri.Scheme == "https") && uri.IsLoopback)
            {
                try
                {
                    HttpRequestMessage req = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, uri);
                    if (postData != null)
                    {
                        req.Content = new ByteArrayContent(postData);
                    }
                    if (headers != null)
                    {
                        foreach (KeyValuePair<string, string> h in headers)
                        {
                            if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
                            {
                                req.Content.Headers.Remove(h.Key);
                                req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                            }
                        }
                    }
                    HttpResponseMessage resp = s_Client.Send(req);
                    m_Bytes = resp.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    m_ResponseHeaders["STATUS"] = "HTTP/1.1 " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
                    foreach (KeyValuePair<string, IEnumerable<string>> h in resp.Headers)
                    {
                        m_ResponseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
                    }
                    foreach (KeyValuePair<string, IEnumerable<string>> h in resp.Content.Headers)
                    {
                        m_ResponseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
                    }
                    if (!resp.IsSuccessStatusCode)
                    {
                        m_Error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                    }
                }
                catch (Exception e)
                {
                    m_Error = e.Message;
                }
                return;
            }
            m_Error = "Could not resolve host: " + uri.Host;
        }

        public string url { get { return m_Url; } }
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
        public float uploadProgress { get { return 1f; } }
        public int bytesDownloaded { get { return m_Bytes.Length; } }
        public string error { get { return m_Error; } }
        public byte[] bytes { get { return m_Bytes; } }
        public int size { get { return m_Bytes.Length; } }
        public Dictionary<string, string> responseHeaders { get { return m_ResponseHeaders; } }
        /// <summary>
        /// The value is stored but never read, so setting it changes nothing here; in Unity it sets
        /// the priority of the thread that does the loading.
        /// </summary>
        public ThreadPriority threadPriority { get; set; }

        public string text
        {
            get
            {
                byte[] b = m_Bytes;
                if (b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF)
                {
                    return Encoding.UTF8.GetString(b, 3, b.Length - 3);
                }
                return Encoding.UTF8.GetString(b);
            }
        }

        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(2, 2);
                t.name = Path.GetFileNameWithoutExtension(m_Url ?? "");
                return t;
            }
        }

        public Texture2D textureNonReadable { get { return texture; } }

        public AudioClip audioClip { get { return GetAudioClip(false); } }

        public AudioClip GetAudioClip(bool threeD)
        {
            AudioClip c = new AudioClip();
            c.name = Path.GetFileNameWithoutExtension(m_Url ?? "");
            return c;
        }

        public AudioClip GetAudioClip(bool threeD, bool stream)
        {
            return GetAudioClip(threeD);
        }

        public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType)
        {
            return GetAudioClip(threeD);
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (m_AssetBundle == null)
                {
                    m_AssetBundle = new AssetBundle();
                    m_AssetBundle.name = Path.GetFileNameWithoutExtension(m_Url ?? "");
                }
                return m_AssetBundle;
            }
        }

        /// <summary>
        /// The body is empty, so the texture passed in keeps its old contents; Unity's WWW loads
        /// the downloaded image into it.
        /// </summary>
        public void LoadImageIntoTexture(Texture2D tex)
        {
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// The version is ignored and nothing is cached, so each call fetches again through the
        /// constructor; Unity caches asset bundles by version.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(url);
        }

        /// <summary>
        /// The version and the CRC are both ignored here; Unity uses them to pick a cached bundle
        /// and to check its data.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc)
        {
            return new WWW(url);
        }

        public static string EscapeURL(string s)
        {
            return Uri.EscapeDataString(s ?? "");
        }

        /// <summary>
        /// The encoding is ignored, and Uri.EscapeDataString always escapes as UTF-8; Unity escapes
        /// with the encoding it is given.
        /// </summary>
        public static string EscapeURL(string s, Encoding e)
        {
            return EscapeURL(s);
        }

        public static string UnEscapeURL(string s)
        {
            return Uri.UnescapeDataString(s ?? "");
        }

        /// <summary>
        /// The encoding is ignored, and Uri.UnescapeDataString always reads UTF-8; Unity unescapes
        /// with the encoding it is given.
        /// </summary>
        public static string UnEscapeURL(string s, Encoding e)
        {
            return UnEscapeURL(s);
        }
    }

    public sealed class WWWForm
    {
        List<KeyValuePair<string, byte[]>> m_Fields = new List<KeyValuePair<string, byte[]>>();
        List<string> m_FileNames = new List<string>();
        List<string> m_Types = new List<string>();
        string m_Boundary = "----StandInBoundary" + Guid.NewGuid().ToString("N");
        bool m_Multipart;

        public void AddField(string fieldName, string value)
        {
            AddField(fieldName, value, Encoding.UTF8);
        }

        public void AddField(string fieldName, string value, Encoding e)
        {
            m_Fields.Add(new KeyValuePair<string, byte[]>(fieldName, e.GetBytes(value ?? "")));
            m_FileNames.Add(null);
            m_Types.Add(null);
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }

        public void AddBinaryData(string fieldName, byte[] contents)
        {
            AddBinaryData(fieldName, contents, "file.dat", "application/octet-stream");
        }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName)
        {
            AddBinaryData(fieldName, contents, fileName, "application/octet-stream");
        }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            m_Multipart = true;
            m_Fields.Add(new KeyValuePair<string, byte[]>(fieldName, contents ?? new byte[0]));
            m_FileNames.Add(fileName);
            m_Types.Add(mimeType);
        }

        public Dictionary<string, string> headers
        {
            get
            {
                Dictionary<string, string> h = new Dictionary<string, string>();
                h["Content-Type"] = m_Multipart ? "multipart/form-data; boundary=\"" + m_Boundary + "\"" : "application/x-www-form-urlencoded";
                return h;
            }
        }

        public byte[] data
        {
            get
            {
                MemoryStream ms = new MemoryStream();
                if (m_Multipart)
                {
                    for (int i = 0; i < m_Fields.Count; i++)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append("--").Append(m_Boundary).Append("\r\n");
                        sb.Append("Content-Disposition: form-data; name=\"").Append(m_Fields[i].Key).Append('"');
                        if (m_FileNames[i] != null)
                        {
                            sb.Append("; filename=\"").Append(m_FileNames[i]).Append('"');
                        }
                        sb.Append("\r\n");
                        if (m_Types[i] != null)
                        {
                            sb.Append("Content-Type: ").Append(m_Types[i]).Append("\r\n");
                        }
                        sb.Append("\r\n");
                        byte[] head = Encoding.UTF8.GetBytes(sb.ToString());
                        ms.Write(head, 0, head.Length);
                        ms.Write(m_Fields[i].Value, 0, m_Fields[i].Value.Length);
                        ms.Write(new byte[] { 13, 10 }, 0, 2);
                    }
                    byte[] tail = Encoding.UTF8.GetBytes("--" + m_Boundary + "--\r\n");
                    ms.Write(tail, 0, tail.Length);
                }
                else
                {
                    for (int i = 0; i < m_Fields.Count; i++)
                    {
                        string part = (i > 0 ? "&" : "") + WWW.EscapeURL(m_Fields[i].Key) + "=" + WWW.EscapeURL(Encoding.UTF8.GetString(m_Fields[i].Value));
                        byte[] b = Encoding.UTF8.GetBytes(part);
                        ms.Write(b, 0, b.Length);
                    }
                }
                return ms.ToArray();
            }
        }
    }

    public enum AudioType
    {
        UNKNOWN = 0,
        ACC = 1,
        AIFF = 2,
        IT = 10,
        MOD = 12,
        MPEG = 13,
        OGGVORBIS = 14,
        S3M = 17,
        WAV = 20,
        XM = 21,
        XMA = 22,
        VAG = 23,
        AUDIOQUEUE = 24
    }
}
