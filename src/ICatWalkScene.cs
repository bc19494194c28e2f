/*
 * Abstract scene type; each concrete subclass must implement SendGetNextRoundInfo.
 */
using UnityEngine;

public abstract class ICatWalkScene : PrideLor.Client.Logic.IScenceType
{
    public abstract void SendGetNextRoundInfo();

    protected ICatWalkScene()
    {
    }
}
