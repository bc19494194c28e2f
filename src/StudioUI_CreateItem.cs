/*
 * Represents one studio type button in the creation window. The controller sets its owned mark
 * through SetState. A click reports an event name for the type, then forwards the type and that
 * mark to StudioUI_CreateCtrl.OnItemClickEvent, which decides whether to enter or create.
 */
using PrideLor.Client.Common;
using UnityEngine;

using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Studio;
using PrideLor.Client.Network.Studio;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Tips;

public class StudioUI_CreateItem : MonoBehaviour
{
    [SerializeField]
    GameObject m_Select;

    [SerializeField]
    StudioType m_Type;

    [SerializeField]
    StudioUI_CreateCtrl m_CrateCtrl;

    //名字不对, 表示开启过(有了工作室) 不是active的
    bool m_bActive = false;

    public void SetState(bool active)
    {
        m_bActive = active;
        // The select marker mirrors the owned flag.
        m_Select.SetActive(m_bActive);
    }

    void OnBtnClickEvent()
    {
        if (m_Type == StudioType.Single)
        {
            GlobalFunc.SendUmengEventName( "guangying_msg_single" );
        }
        else if (m_Type == StudioType.Multiple)
        {
            GlobalFunc.SendUmengEventName( "guangying_msg_team" );
        }
        else if (m_Type == StudioType.Lover)
        {
            GlobalFunc.SendUmengEventName( "guangying_gsg_lovers" );
        }

        // Without a linked controller, the click only reports the event name.
        if (m_CrateCtrl != null)
        {
            m_CrateCtrl.OnItemClickEvent( m_Type, m_bActive );
        }    
    }

    public StudioType GetStudioType()
    {
        return m_Type;
    }
}
