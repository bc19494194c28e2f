/*
 * Binds two server messages to handlers when RegistNetMessage runs. The role's time egg sync goes
 * to TimeEggData.Serialize, and the reward query answer goes to TimeEggData.LoadReward.
 * CreateLogic only wraps the constructor.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.TimeEgg;

namespace PrideLor.Client.Logic.TimeEgg
{
    /// <summary>
    /// Routes the time egg messages into TimeEggData: the role's eggs with the rules' texts, and
    /// what opening an egg gives.
    /// </summary>
    public class TimeEggLogic : BaseLogic
    {
        public TimeEggLogic(NetMsgObserver netObserver)
            : base(netObserver)
        { }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncRoleTimeEggInfo, OnSyncRoleTimeEggInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QueryTimeEggReward, OnQueryTimeEggReward);
        }

        public static TimeEggLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new TimeEggLogic(netObserver);
        }

        void OnSyncRoleTimeEggInfo(GameMsgBase msg)
        {
            GameMsg_S2C_SyncRoleTimeEggInfo info = msg as GameMsg_S2C_SyncRoleTimeEggInfo;
            // A message of another type casts to null here and is ignored.
            if (info != null)
            {
                TimeEggData.Serialize(info);
            }
        }

        void OnQueryTimeEggReward(GameMsgBase msg)
        {
            // The cast result is passed on as it is, so LoadReward gets null when msg is of
            // another type.
            TimeEggData.LoadReward(msg as GameMsg_S2C_QueryTimeEggReward);
        }
    }
}
