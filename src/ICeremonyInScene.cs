using UnityEngine;

/// <summary>
/// Scene contract for the dance group ceremony stage.
/// </summary>
public abstract class ICeremonyInScene : PrideLor.Client.Logic.IScenceType
{
    public abstract void HideCeremonyUI();

    public abstract Vector3 GetTransScreenPos(Vector3 pos);
}
