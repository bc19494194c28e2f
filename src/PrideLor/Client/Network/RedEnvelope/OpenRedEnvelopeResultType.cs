/*
 * Byte results of opening a red envelope, numbered implicitly from Success at 0 to
 * CreateRedEnvelopeError at 5.
 */
namespace PrideLor.Client.Network.RedEnvelope
{
    public enum OpenRedEnvelopeResultType : byte
    {
        Success,
        NotExist,
        DanceGroupError,
        HasOpened,
        AllBeOpen,
        CreateRedEnvelopeError,
    }
}
