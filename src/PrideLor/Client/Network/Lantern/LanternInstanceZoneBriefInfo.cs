/*
 * Brief info for one zone, read in declaration order: byte index, name, picture and atlas strings,
 * int fashion value, byte state, float remind time, then two bools.
 */
namespace PrideLor.Client.Network.Lantern
{
    public class LanternInstanceZoneBriefInfo
    {
        public byte m_ZoneIndex;
        public string m_ZoneName = string.Empty;
        public string m_ZonePicName = string.Empty;
        public string m_ZonePicAtlas = string.Empty;
        public int m_ZoneFashionValue;
        public byte m_ZoneState;
        public float m_ZoneRemindTime;
        public bool m_HasActivated;
        public bool m_HasStory;

        public LanternInstanceZoneBriefInfo() { }

        public void DoDecode(NetReadBuffer DataIn)
        {
            // Each read starts where the previous one ended, so this order must match the server's
            // layout exactly; swapping any two reads shifts every later field.
            m_ZoneIndex = DataIn.GetByte();
            m_ZoneName = DataIn.GetPerfixString();
            m_ZonePicName = DataIn.GetPerfixString();
            m_ZonePicAtlas = DataIn.GetPerfixString();
            m_ZoneFashionValue = DataIn.GetInt();
            m_ZoneState = DataIn.GetByte();
            m_ZoneRemindTime = DataIn.GetFloat();
            m_HasActivated = DataIn.GetBool();
            m_HasStory = DataIn.GetBool();
        }
    }
}
