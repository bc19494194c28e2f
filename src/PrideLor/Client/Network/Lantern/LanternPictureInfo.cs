/*
 * Picture reference holding sprite and atlas names. DoDecode reads the sprite name first, then the
 * atlas name, the reverse of the field order.
 */
namespace PrideLor.Client.Network.Lantern
{
    public class LanternPictureInfo
    {
        public string m_PictureAtlasName = string.Empty;
        public string m_PictureSpriteName = string.Empty;

        public LanternPictureInfo() { }

        public void DoDecode(NetReadBuffer DataIn)
        {
            m_PictureSpriteName = DataIn.GetPerfixString();
            m_PictureAtlasName = DataIn.GetPerfixString();
        }
    }
}
