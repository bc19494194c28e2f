/*
 * Shows either a no-egg placeholder or the egg list in the world view. The emptiness check reads
 * TimeEggData's own list while the entries shown come from itemList, so the two agree only when
 * itemList is that list, which is what TimeEggState_Ctrl passes.
 */
using System.Collections.Generic;
using PrideLor.Client.Logic.TimeEgg;
using PrideLor.Client.Network.TimeEgg;

public class TimeEggStateWorld_Ctrl : UnityEngine.MonoBehaviour
{
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_NoneEgg;
    [UnityEngine.SerializeField]
    private TimeEggUI_EggList m_EggList;
    
    public void Init(List<TimeEggInfo> itemList)
    {
        if (TimeEggData.GetTimeEggList().Count == 0)
        {
            m_NoneEgg.SetActive(true);
            m_EggList.gameObject.SetActive(false);
        }
        else
        {
            m_NoneEgg.SetActive(false);
            m_EggList.gameObject.SetActive(true);
            m_EggList.InitEggList(itemList);
        }
    }
}
