// Stand-in for the game's upload and download address (ServerList.json "upload"/"download", 127.0.0.1:7751): role photos and asset files over http.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace GameServer
{
    /// <summary>
    /// Serves the upload and download address while the game server runs. A photo posted to the
    /// upload servlet (PhotoLoader.UplaodPhoto: role and size in the query, the picture in the
    /// "textureBytes" part) is kept in memory; the download servlet (PhotoLoader.DownloadPhoto: role
    /// and size in the form) answers with it and the header RESULT true, or RESULT false when the
    /// role has none. No thumbnail is made: the big picture also stands for the small one. Any
    /// other path is an asset that is not here, answered 404, so the client keeps its placeholder.
    /// </summary>
    public class PhotoAnswers
    {
        public const int DefaultPort = 7751;
        public const string UploadPath = "/AndroidServer/servlet/HttpServlet";
        public const string DownloadPath = "/AndroidServer/servlet/HttpDownLoadServlet";

        private readonly object m_Lock = new object();
        private readonly Dictionary<string, byte[]> m_Photos = new Dictionary<string, byte[]>();
        private HttpListener m_Listener;

        public int Port = DefaultPort;

        public static PhotoAnswers Attach(GameServer server)
        {
            PhotoAnswers photos = new PhotoAnswers();
            server.Started += photos.Start;
            server.Stopped += photos.Stop;
            return photos;
        }

        public void Start()
        {
            m_Listener = new HttpListener();
            m_Listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            m_Listener.Start();
            Thread thread = new Thread(ServeLoop);
            thread.IsBackground = true;
            thread.Start(m_Listener);
        }

        public void Stop()
        {
            if (m_Listener != null)
            {
                m_Listener.Close();
                m_Listener = null;
            }
        }

        /// <summary>
        /// The kept picture of the role in the size (0 small, 1 big); null when there is none.
        /// </summary>
        public byte[] PhotoOf(uint roleId, byte photoType)
        {
            lock (m_Lock)
            {
                byte[] bytes;
                return m_Photos.TryGetValue(roleId + "_" + photoType, out bytes) ? bytes : null;
            }
        }

        private void ServeLoop(object state)
        {
            HttpListener listener = (HttpListener)state;
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception)
                {
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerRequest req = context.Request;
            HttpListenerResponse res = context.Response;
            byte[] body = ReadAll(req.InputStream);
            if (req.Url.AbsolutePath == UploadPath)
            {
                uint roleId = 0;
                byte photoType = 0;
                byte[] picture = PartOf(body, req.ContentType, "textureBytes");
                bool ok = uint.TryParse(req.QueryString["roleId"], out roleId) && byte.TryParse(req.QueryString["textureType"], out photoType) && picture != null && picture.Length > 0;
                if (ok)
                {
                    lock (m_Lock)
                    {
                        m_Photos[roleId + "_" + photoType] = picture;
                        if (photoType == 1)
                        {
                            m_Photos[roleId + "_0"] = picture;
                        }
                    }
                }
                res.AddHeader("RESULT", ok ? "true" : "false");
            }
            else if (req.Url.AbsolutePath == DownloadPath)
            {
                NameValueCollection form = HttpUtility.ParseQueryString(Encoding.UTF8.GetString(body));
                uint roleId;
                byte photoType;
                byte[] picture = null;
                if (uint.TryParse(form["roleId"], out roleId) && byte.TryParse(form["textureType"], out photoType))
                {
                    picture = PhotoOf(roleId, photoType);
                }
                res.AddHeader("RESULT", picture != null ? "true" : "false");
                if (picture != null)
                {
                    res.OutputStream.Write(picture, 0, picture.Length);
                }
            }
            else
            {
                res.StatusCode = 404;
            }
        }

        private static byte[] ReadAll(Stream stream)
        {
            MemoryStream ms = new MemoryStream();
            stream.CopyTo(ms);
            return ms.ToArray();
        }

        /// <summary>
        /// The content of the named part of a multipart/form-data body; null when it has none.
        /// </summary>
        private static byte[] PartOf(byte[] body, string contentType, string name)
        {
            int at = contentType != null ? contentType.IndexOf("boundary=", StringComparison.Ordinal) : -1;
            if (at < 0)
            {
                return null;
            }
            string boundary = "--" + contentType.Substring(at + "boundary=".Length).Trim('"');
            // Latin-1 keeps one char per byte, so offsets in the text are offsets in the body.
            string text = Encoding.Latin1.GetString(body);
            int head = text.IndexOf("name=\"" + name + "\"", StringComparison.Ordinal);
            if (head < 0)
            {
                return null;
            }
            int start = text.IndexOf("\r\n\r\n", head, StringComparison.Ordinal);
            if (start < 0)
            {
                return null;
            }
            start += 4;
            int end = text.IndexOf("\r\n" + boundary, start, StringComparison.Ordinal);
            if (end < 0)
            {
                return null;
            }
            byte[] part = new byte[end - start];
            Buffer.BlockCopy(body, start, part, 0, part.Length);
            return part;
        }
    }
}
