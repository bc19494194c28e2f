namespace PrideLor.Client.Logic.Role
{
    /// <summary>
    /// The transform (cloth effect form) a player shows, 0 for none.
    /// </summary>
    public class PlayerTransform
    {
        public uint TransformID { get; set; }
    }
}
