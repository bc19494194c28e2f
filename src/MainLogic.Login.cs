using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Login;

public partial class MainLogic : NetMonoBehaviour
{
    /// <summary>
    /// A refused account login ends the wait; the login screen shows the reason.
    /// </summary>
    private void OnRoleLoginRes(GameMsgBase msg)
    {
        GameMsg_LoginResult res = msg as GameMsg_LoginResult;
        if (res != null && res.nResult != (byte)LoginResult.Result_Succeed)
        {
            MsgWaitMgr.StopWaiting();
            LoadingMgr.ShowLoading(false);
        }
    }
}
