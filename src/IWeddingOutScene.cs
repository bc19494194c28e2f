/*
 * Abstract scene type whose subclasses must handle a wedding room player entering, given that
 * player's room data and player object.
 */
using UnityEngine;
using PrideLor.Client.Network.Wedding;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Logic;

public abstract class IWeddingOutScene : PrideLor.Client.Logic.IScenceType 
{
    public abstract void NewPlayerEnter(WeddingRoomPlayer playerData, PlayerBase player);

}
