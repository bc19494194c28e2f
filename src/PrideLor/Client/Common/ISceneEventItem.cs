using UnityEngine;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// A scene object that plays an animation for everyone in the room.
    /// </summary>
    public interface ISceneEventItem
    {
        byte EventID { get; }
        GameObject Go { get; }
    }
}
