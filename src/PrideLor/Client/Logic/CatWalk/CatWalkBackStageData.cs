namespace PrideLor.Client.Logic.CatWalk
{
    /// <summary>
    /// The catwalk back stage: whether the player is in a back-stage (group amusement) room. Set
    /// by the screens that enter and leave the room; no message carries it.
    /// </summary>
    public class CatWalkBackStageData : InstanceBase<CatWalkBackStageData>
    {
        public bool HasRoom = false;

        public void Release()
        {
            HasRoom = false;
        }
    }
}
