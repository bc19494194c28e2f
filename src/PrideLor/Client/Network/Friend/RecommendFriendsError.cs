/*
 * Byte result codes for a recommended-friends request; 0 is success and the nonzero values give
 * the reason the request was refused.
 */
namespace PrideLor.Client.Network.Friend
{
    public enum RecommendFriendsError : byte
    {
        RecommendFriendsError_Success = 0, //成功
        RecommendFriendsError_InCD = 1, //还在CD中
        RecommendFriendsError_InvalidType = 2, //无效类型
        RecommendFriendsError_NotReset = 3, //需要重置好友列表才能拉取新的应召列表
    };
}
