using PrideLor.Client.Common;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;

public partial class MainLogic : NetMonoBehaviour
{
    /// <summary>
    /// A room made by the new create (the fairy dance room, ...) or entered: switch into it.
    /// </summary>
    private void OnNewCreateRoomSuc(GameMsgBase msg)
    {
        GameMsg_S2C_NewCreateRoomSuc pPackage = msg as GameMsg_S2C_NewCreateRoomSuc;
        if (pPackage != null)
        {
            SceneSwitchMgr.TrySwitch(new RoomSceneSwitch((CreateRoomType)pPackage.m_RoomType, pPackage.m_RoomInfo));
        }
    }
}
