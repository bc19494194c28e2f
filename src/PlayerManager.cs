using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network;

/// <summary>
/// Makes player objects from role data.
/// </summary>
public class PlayerManager
{
    public static PlayerBase CreateLogic(BriefAttr attr, bool isShow)
    {
        return CreateLogic(attr, isShow, null, null, false);
    }

    public static PlayerBase CreateLogic(BriefAttr attr, bool isShow, NetReadBuffer itemPacket)
    {
        return CreateLogic(attr, isShow, itemPacket, null, false);
    }

    public static PlayerBase CreateLogic(BriefAttr attr, bool isShow, NetReadBuffer itemPacket, NetReadBuffer genePacket)
    {
        return CreateLogic(attr, isShow, itemPacket, genePacket, false);
    }

    /// <summary>
    /// A player object named by its role, with the attributes of attr and the items of the item
    /// packet; the body is made later by CreatePhysics.
    /// </summary>
    public static PlayerBase CreateLogic(BriefAttr attr, bool isShow, NetReadBuffer itemPacket, NetReadBuffer genePacket, bool isMain)
    {
        GameObject go = new GameObject(attr != null ? "Player_" + attr.m_nRoleID : "Player");
        PlayerBase player = go.AddComponent<PlayerBase>();
        player.RoleAttr = PlayerAttr.FromBrief(attr);
        if (itemPacket != null)
        {
            player.RoleItem.SerializeItem(itemPacket);
        }
        player.IsToShow = isShow;
        return player;
    }
}
