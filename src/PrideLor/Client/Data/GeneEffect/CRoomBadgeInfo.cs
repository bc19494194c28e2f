namespace PrideLor.Client.Data.GeneEffect
{
    /// <summary>
    /// 房间徽章静态数据: the sprites a room entry and the room screen show for a badge.
    /// </summary>
    public class CRoomBadgeInfo
    {
        public ushort m_RoomBadgeID = 0;
        public AtlasSprite m_Foreground = null;
        public AtlasSprite m_Background = null;
        public AtlasSprite m_TxtBackground = null;
        public AtlasSprite m_RoomBackground = null;
    }
}
