/// <summary>
/// Scene contract for the divorce replay scene.
/// </summary>
public abstract class IDivorceScene : PrideLor.Client.Logic.IScenceType
{
    public abstract void ReleaseAllAnimation();
}
