using UnityEngine;

/// <summary>
/// Scene contract for the amusement park: places a joining guest, and gives the undersea boat
/// dock and depth to the vehicle and device code.
/// </summary>
public abstract class IAmusementScene : PrideLor.Client.Logic.IScenceType
{
    public abstract void NewPlayerEnter(PlayerBase player);

    public abstract Transform GetUnderseaBoatDockTrans();

    public abstract void SetPlayerToOcean(Vector3 playerPos);
}
