using UnityEngine;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// The component that moves a player from input and reports the movement.
    /// </summary>
    public abstract class IPlayerMoveController : MonoBehaviour
    {
        public abstract void SetSyncMoveInfo(bool stop);

        public abstract void SetSceneId(SceneMove sceneID);
    }
}
