/*
 * States of automatic speech; ChatLogic counts replies only while Speeching.
 */
namespace PrideLor.Client.Logic.Chat
{
    /// <summary>
    /// 自动聊天状态
    /// </summary>
    public enum AutoSpeechState
    {
        Stop = 0,
        Speeching = 1,
        Pause = 2,
        Close = 3,
    }
}
