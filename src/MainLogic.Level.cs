/*
 * Keeps the main player's level, experience and unlocked function in step with the server, and
 * plays the level-up effect through the one LevelUpMgr only when the new level is above the held
 * one.
 */
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.LevelUp;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;

public partial class MainLogic : NetMonoBehaviour
{
    private LevelUpMgr m_LevelUpMgr = new LevelUpMgr();

    /// <summary>
    /// The main player's level, experience and unlocked function; a higher level shows the
    /// level-up effect.
    /// </summary>
    private void OnRefreshLevel(GameMsgBase msg)
    {
        GameMsg_S2C_RefreshLevel res = msg as GameMsg_S2C_RefreshLevel;
        if (res == null)
        {
            return;
        }
        PlayerBase me = CommonLogicData.MainPlayer;
        if (me == null || me.RoleAttr == null)
        {
            UnityEngine.Debug.LogError("MainLogic OnRefreshLevel, PlayerBase can not be null.");
            return;
        }
        // Compared before the level is overwritten below; an equal or lower level, such as 5 after
        // 5, refreshes the values without the effect.
        bool levelUp = res.nLevel > me.RoleAttr.Level;
        me.RoleAttr.Level = res.nLevel;
        me.RoleAttr.Exp = res.nExp;
        me.RoleAttr.FunUnLockID = res.nFunID;
        if (levelUp)
        {
            m_LevelUpMgr.OnLevelUp();
        }
    }
}
