using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Login;

/// <summary>
/// Makes player objects from role data.
/// </summary>
public class PlayerManager
{
    public static PlayerBase CreateLogic(BriefAttr attr)
    {
        return CreateLogic(attr, true, null, null, false);
    }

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
        return CreateLogic(go, attr, isShow, itemPacket, genePacket, isMain);
    }

    /// <summary>
    /// The same on a given object (the object a scene stands the player on); dontDestroyOnLoad
    /// keeps it across scene loads.
    /// </summary>
    public static PlayerBase CreateLogic(GameObject target, BriefAttr attr, bool isShow, NetReadBuffer itemPacket, NetReadBuffer genePacket, bool dontDestroyOnLoad)
    {
        PlayerBase player = target.GetComponent<PlayerBase>();
        if (player == null)
        {
            player = target.AddComponent<PlayerBase>();
        }
        player.RoleAttr = PlayerAttr.FromBrief(attr);
        if (itemPacket != null)
        {
            player.RoleItem.SerializeItem(itemPacket);
        }
        if (genePacket != null)
        {
            player.RoleGene = new PlayerGene();
            player.RoleGene.SerializeGene(genePacket);
        }
        player.IsToShow = isShow;
        if (dontDestroyOnLoad)
        {
            Object.DontDestroyOnLoad(target);
        }
        return player;
    }

    /// <summary>
    /// The player's own character from the role data blocks ("RoleAttr", "Item", "Gene"): a
    /// NewPlayer kept across scenes, which becomes CommonLogicData.MainPlayer.
    /// </summary>
    public static PlayerBase CreateMainPlayerLogic(GameMsg_S2C_CreateRoleSuc msg)
    {
        if (msg == null)
        {
            return null;
        }
        GameObject go = new GameObject("MainPlayer");
        PlayerBase player = go.AddComponent<NewPlayer>();
        player.RoleAttr.SerializeAttr(msg.GetPacketBuffer("RoleAttr"));
        go.name = "Player_" + player.RoleAttr.RoleID;
        player.RoleItem = new MainPlayerItem();
        player.RoleItem.SerializeItem(msg.GetPacketBuffer("Item"));
        player.RoleGene = new PlayerGene();
        player.RoleGene.SerializeGene(msg.GetPacketBuffer("Gene"));
        Object.DontDestroyOnLoad(go);
        CommonLogicData.MainPlayer = player;
        return player;
    }

    /// <summary>
    /// A second character of the same role on a given object: the same attributes, items and
    /// genes (shared, not copied).
    /// </summary>
    public static PlayerBase CopyLogic(PlayerBase srcPlayer, GameObject target)
    {
        if (srcPlayer == null || target == null)
        {
            return null;
        }
        PlayerBase player = target.GetComponent<PlayerBase>();
        if (player == null)
        {
            player = target.AddComponent<PlayerBase>();
        }
        player.RoleAttr = srcPlayer.RoleAttr;
        player.RoleItem = srcPlayer.RoleItem;
        player.RoleGene = srcPlayer.RoleGene;
        player.RoleTransform.TransformID = srcPlayer.RoleTransform.TransformID;
        return player;
    }

    /// <summary>
    /// A character dressed like srcPlayer for a screen to show (what it tries on there leaves
    /// srcPlayer as it is).
    /// </summary>
    public static PlayerBase CopyLogicDress(PlayerBase srcPlayer, bool isShow)
    {
        if (srcPlayer == null)
        {
            return null;
        }
        GameObject go = new GameObject(srcPlayer.gameObject.name + "_Dress");
        PlayerBase player = CopyLogic(srcPlayer, go);
        player.IsToShow = isShow;
        return player;
    }

    /// <summary>
    /// Cloth effects shown or hidden on every player.
    /// </summary>
    public static void ShowClothEffect(bool show)
    {
        PlayerBase[] players = Object.FindObjectsOfType<PlayerBase>();
        for (int i = 0; i < players.Length; i++)
        {
            players[i].ChangeClothEffect(show);
        }
    }

    /// <summary>
    /// Destroys every player (logout) and forgets the main and NPC players.
    /// </summary>
    public static void DestroyPlayersData()
    {
        PlayerBase[] players = Object.FindObjectsOfType<PlayerBase>();
        for (int i = 0; i < players.Length; i++)
        {
            Object.Destroy(players[i].gameObject);
        }
        CommonLogicData.MainPlayer = null;
        CommonLogicData.NpcPlayer = null;
    }
}
