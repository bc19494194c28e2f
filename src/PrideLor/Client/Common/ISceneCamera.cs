using UnityEngine;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// The camera of a scene.
    /// </summary>
    public interface ISceneCamera
    {
        Camera TargetCamera { get; }
        Transform Trans { get; }
    }
}
