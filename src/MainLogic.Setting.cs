using System.Collections.Generic;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Player;

/// <summary>
/// The option settings the server keeps for the main player (accept invitations, share the
/// location, ...), read by the setting windows from PlayerSetting.m_SomePlayerSetting.
/// </summary>
public partial class MainLogic : NetMonoBehaviour
{
    private void OnGetPlayerSettingSuc(GameMsgBase msg)
    {
        GameMSG_S2C_SendPlayerSetting res = msg as GameMSG_S2C_SendPlayerSetting;
        if (res != null)
        {
            PlayerSetting.m_SomePlayerSetting.Clear();
            foreach (KeyValuePair<byte, int> pair in res.m_Settings)
            {
                PlayerSetting.m_SomePlayerSetting[pair.Key] = pair.Value;
            }
        }
    }

    private void OnOptionSettingSuc(GameMsgBase msg)
    {
        GameMSG_S2C_OptionSettingSuc res = msg as GameMSG_S2C_OptionSettingSuc;
        if (res != null)
        {
            PlayerSetting.m_SomePlayerSetting[res.m_nOption] = res.m_bState;
        }
    }
}
