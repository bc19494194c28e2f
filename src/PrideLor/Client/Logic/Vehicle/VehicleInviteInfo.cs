namespace PrideLor.Client.Logic.Vehicle
{
    /// <summary>
    /// A received invitation to share a vehicle, kept in the message box until it is answered.
    /// </summary>
    public class VehicleInviteInfo
    {
        public uint m_nVehicleID;
        public uint m_nInviteID;
        public string m_strInviteName = string.Empty;
        public ushort m_nSceneID;
    }
}
