// Stand-in for the engine's UnityEngine.Networking namespace (callers only import it): UnityWebRequest over WWW.
namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
        WWW m_WWW;

        public string url { get; set; }
        public bool isDone { get { return m_WWW != null; } }
        public string error { get { return m_WWW != null ? m_WWW.error : null; } }

        public static UnityWebRequest Get(string uri)
        {
            UnityWebRequest r = new UnityWebRequest();
            r.url = uri;
            return r;
        }

        public AsyncOperation Send()
        {
            m_WWW = new WWW(url);
            return new AsyncOperation();
        }
    }
}
