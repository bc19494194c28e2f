/*
 * Responds to a server extra-experience event by finding the amusement player with the given role
 * id and showing an experience effect on that player's title. Nothing happens when the player or
 * the title is missing.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Logic.Amusement;

public class SecenEvent_ExtraExp : MonoBehaviour
{
    public SecenEvent_ExtraExp() { }

    // =============== 响应服务器消息 =============== 

    public void OnAddExtraExp(AmusementEventParam_ExtraExp param)
    {
        PlayerBase player = AmusementData.GetAmusementPlayerById(param.m_RoleID);

        if (player != null && player.RoleTitle != null)
        {
            player.RoleTitle.AddExpEffect(param.m_Exp);
        }
    }
}
