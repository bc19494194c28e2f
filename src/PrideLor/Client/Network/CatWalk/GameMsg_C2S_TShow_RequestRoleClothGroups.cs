/*
 * Requests the saved outfit combinations of one role, identified by m_nRoleID, which is written as
 * the single uint payload.
 */
namespace PrideLor.Client.Network.CatWalk
{
    /// <summary>
    /// 请求男女装搭配列表
    /// </summary>
    public class GameMsg_C2S_TShow_RequestRoleClothGroups : GameMsgBase
    {
        /// <summary>
        /// 角色ID
        /// </summary>
        public uint m_nRoleID;

        public GameMsg_C2S_TShow_RequestRoleClothGroups() : base(GameMsgType.MSG_C2S_TShow_RequestRoleClothGroups)
        {

        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            return true;
        }
    }
}
