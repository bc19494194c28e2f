/*
 * A position state in a byte, 0 for Open and 1 for Close.
 */
namespace PrideLor.Client.Common
{
    public enum RoomPosState : byte
    {
        Open = 0,      // 为提升用户体验，设置演奏位可以进行Open操作，但逻辑无作用
        Close = 1
    }
}
