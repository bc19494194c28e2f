using UnityEngine;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// The stand points of a scene, in order of position.
    /// </summary>
    public interface IStandPlayerPosition
    {
        Transform[] PlayerPosition { get; }
    }
}
