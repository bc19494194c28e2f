using UnityEngine;

namespace PrideLor.Client.Network
{
    /// <summary>
    /// Runs NetworkMgr.Update once a frame from the engine loop; made by NetworkMgr when it first
    /// connects and kept across scene loads.
    /// </summary>
    public class NetworkMgrDriver : MonoBehaviour
    {
        private static NetworkMgrDriver s_Driver = null;

        public static void Ensure()
        {
            if (s_Driver == null)
            {
                GameObject go = new GameObject("NetworkMgr");
                DontDestroyOnLoad(go);
                s_Driver = go.AddComponent<NetworkMgrDriver>();
            }
        }

        void Update()
        {
            NetworkMgr.Update();
        }
    }
}
