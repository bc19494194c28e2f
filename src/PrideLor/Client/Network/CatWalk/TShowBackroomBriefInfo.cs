/*
 * Extends the base room brief with a team ID that is read after all base fields, so base.doDecode
 * must run first.
 */
namespace PrideLor.Client.Network.CatWalk
{
    /// <summary>
    /// T台后台房间信息
    /// </summary>
    public class TShowBackroomBriefInfo : NewAmuseRoomBriefInfo
    {
        /// <summary>
        /// 演艺小队ID
        /// </summary>
        public uint m_nTeamID;

        public TShowBackroomBriefInfo() { }

        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            m_nTeamID = DataIn.GetUInt();
        }
    }
}
