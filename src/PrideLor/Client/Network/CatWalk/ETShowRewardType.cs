/*
 * Lists four show reward kinds with explicit values 0 to 3; unlike the sibling result enums it has
 * default int storage, not byte.
 */
using UnityEngine;
namespace PrideLor.Client.Network.CatWalk
{
    public enum ETShowRewardType
    {
        ETShowRewardType_Join = 0,
        ETShowRewardType_Fight = 1,
        ETShowRewardType_Win = 2,
        ETShowRewardType_Season = 3,
    }
}
