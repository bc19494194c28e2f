/*
 * The numbers start at 1, so a zero action type matches no member.
 */
namespace PrideLor.Client.Network.Divorce
{
    /// <summary>
    /// DivorceActionInfo.m_ActionType values.
    /// </summary>
    public enum DivorceActionType : byte
    {
        RequestDivorce = 1,
        CancelDivorce = 2,
        AgreeDivorce = 3,
        CompulsoryDivorce = 4,
        MarryWithOther = 5,
        NormalChat = 6,
        SendGift = 7,
        DivorceFinished = 8,
    }
}
