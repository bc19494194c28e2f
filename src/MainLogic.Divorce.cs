using PrideLor.Client.Logic.Divorce;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Couple;

public partial class MainLogic : NetMonoBehaviour
{
    /// <summary>
    /// The main player's divorce request went through: the divorce is now under way.
    /// </summary>
    void OnRequestDivorceSuc(GameMsgBase msg)
    {
        GameMsg_S2C_RequestDivorceSuc rsp = msg as GameMsg_S2C_RequestDivorceSuc;
        if (rsp != null)
        {
            DivorceData.RequestDivorceSuc(rsp.m_bSmallRoleId);
        }
    }
}
