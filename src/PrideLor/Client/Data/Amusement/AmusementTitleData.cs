namespace PrideLor.Client.Data.Amusement
{
    /// <summary>
    /// The title byte of a room creation: a room made in the hall, or the fixed scene room the
    /// time egg opens.
    /// </summary>
    public class AmusementTitleData
    {
        public enum EAmusementTitle : byte
        {
            Room = 0,
            TimeEgg = 1,
        }
    }
}
