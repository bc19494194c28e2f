namespace PrideLor.Client.Logic.Guide
{
    /// <summary>
    /// A player the newcomer tutorial makes for itself (the teacher), kept until the tutorial
    /// destroys it.
    /// </summary>
    public class NovicePlayer
    {
        public PlayerBase m_Player = null;
    }
}
