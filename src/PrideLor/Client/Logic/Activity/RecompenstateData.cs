/*
 * Marks the compensation feature as open once any non-null sync message arrives from the server.
 */
using PrideLor.Client.Network.Activity;

namespace PrideLor.Client.Logic.Activity
{
    //我的补偿
    public class RecompenstateData
    {
        public static bool m_IsOpen = false;

        public static void SerializeRecompenstateData(GameMsg_S2C_SyncRecompenstateData msg)
        {
            if(msg != null)
            {
                m_IsOpen = true;
            }
        }
    }
}
