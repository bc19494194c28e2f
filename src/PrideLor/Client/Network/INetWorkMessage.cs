/*
 * Contract for messages that decode from a NetReadBuffer and encode into a NetWriteBuffer, each
 * reporting success as a bool.
 */
namespace PrideLor.Client.Network
{
    public interface INetWorkMessage
    {
        bool decodeMessage(NetReadBuffer DataIn);
        bool encodeMessage(NetWriteBuffer DataOut);
    }

    public delegate void NetMsgProcessor(GameMsgBase Msg);
}
