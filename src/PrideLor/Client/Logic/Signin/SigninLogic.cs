/*
 * Routes the two sign-in server messages into SigninData once RegistNetMessage has registered
 * their processors with the observer. Messages of an unexpected type fail the cast and are
 * ignored.
 */
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.SignIn;

namespace PrideLor.Client.Logic.Signin
{
    public class SigninLogic : BaseLogic
    {
        public SigninLogic(NetMsgObserver netObserver) : base(netObserver)
        {

        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCheckInInfoResult, new NetMsgProcessor(OnGetCheckinInfo));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CheckInSuc, new NetMsgProcessor(OnGetSignInSuc));
        }

        public static SigninLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new SigninLogic(netObserver);
        }

        private void OnGetCheckinInfo(GameMsgBase msg)
        {
            GameMsg_S2C_GetCheckInInfoResult result = msg as GameMsg_S2C_GetCheckInInfoResult;
            if (null != result)
            {
                SigninData.SetSigninInfo(result);
            }
        }

        private void OnGetSignInSuc(GameMsgBase msg)
        {
            GameMsg_S2C_CheckInSuc result = msg as GameMsg_S2C_CheckInSuc;
            if (null != result)
            {
                SigninData.UpdateSignIn(result);
                // The quest broadcast is sent only after SigninData has been updated, and it does
                // not require any listener to exist.
                Messenger<uint>.Broadcast("QuestFunction", 20, MessengerMode.DONT_REQUIRE_LISTENER);
            }
        }
    }
}
