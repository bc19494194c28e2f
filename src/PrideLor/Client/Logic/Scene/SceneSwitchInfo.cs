/*
 * Pairs a callback that yields an enumerator with the object to pass it.
 */
using System.Collections;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Scene
{
    public class SceneSwitchInfo
    {
        public CallbackReturn<IEnumerator, object> m_ItorCb = null;
        public object m_Data = null;
    }
}
