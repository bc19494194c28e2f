using UnityEngine;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// A device of a scene that players use (swing, seat, ...).
    /// </summary>
    public interface ISceneItem
    {
        byte DeviceID { get; }
        int ItemIndex { get; }
        Transform Center { get; }
        float Distance { get; }
        Vector3 CameraRotate { get; }
        IBehaviourOperation SceneBehaviour { get; }
        byte InviteType { get; set; }
        Transform Trans { get; }
        GameObject Go { get; }
    }
}
