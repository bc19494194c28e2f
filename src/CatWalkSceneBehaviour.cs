/*
 * Holds the catwalk scene's cameras, camera tween groups, camera animation packs, PlayMaker state
 * machines, character objects and material color tweens. TweenCameraGroup wraps an array of
 * view-rect tweens. CameraAniNode pairs an animated camera with an anchor and a look-at transform,
 * and CameraAniPack groups such nodes. CatWalkSceneBehaviour only stores inspector-assigned values
 * and exposes each through a read-only property, so any ordering of these animations lives in the
 * code that reads them.
 */
using UnityEngine;

/// <summary>
/// Marked Serializable so that arrays of it show up and are saved in the inspector inside
/// CatWalkSceneBehaviour.
/// </summary>
[System.Serializable]
public class TweenCameraGroup
{
    public TweenCameraViewRectMoveControl[] m_CameraAni;
}

/// <summary>
/// One camera shot: the Animation to play, where the camera sits and what it looks at. The fields
/// are public so Unity serializes them.
/// </summary>
[System.Serializable]
public class CameraAniNode
{
    public Animation m_AniCamera;
    public Transform m_TransCameraAnchor;
    public Transform m_TransCameraLookAt;
}

[System.Serializable]
public class CameraAniPack
{
    public CameraAniNode[] m_ArrCameraAniNode;
}

/// <summary>
/// Properties return the stored arrays themselves, not copies, so a caller that changes an element
/// changes this component's data.
/// </summary>
public class CatWalkSceneBehaviour : MonoBehaviour
{
    [SerializeField]
    Camera m_MainCamera;

    /// <summary>
    /// Each element is a group of view-rect tweens, so this is an array of arrays: the outer index
    /// picks a group, and the inner array holds that group's tweens.
    /// </summary>
    [SerializeField]
    TweenCameraGroup[] m_CamerAniIn;

    [SerializeField]
    TweenCameraGroup[] m_CamerAniOut;

    [SerializeField]
    Transform m_TransCameraMain;

    [SerializeField]
    Transform m_TransCameraLeft;

    [SerializeField]
    Transform m_TransCameraRight;

    [SerializeField]
    PlayMakerFSM m_FsmLeftCatWalk;

    [SerializeField]
    PlayMakerFSM m_FsmRightCatWalk;

    [SerializeField]
    GameObject m_ObjBoy;

    [SerializeField]
    GameObject m_ObjGirl;

    [SerializeField]
    Transform m_TransHide;

    /// <summary>
    /// 进入到评分界面的一段特殊相机动画
    /// </summary>
    [SerializeField]
    CameraAniPack m_AniPackCameraFirstRound;

    /// <summary>
    /// 场景相机颜色切换
    /// </summary>
    [SerializeField]
    TweenMaterialColor[] m_TweenMaterialColor;

    /// <summary>
    /// 场景相机的移动
    /// </summary>
    [SerializeField]
    CameraAniPack[] m_AniPackCameraMove;

    /// <summary>
    /// 场景相机动画
    /// </summary>
    [SerializeField]
    CameraAniPack[] m_AniPackCameraLeftPose;

    /// <summary>
    /// 场景相机动画
    /// </summary>
    [SerializeField]
    CameraAniPack[] m_AniPackCameraRightPose;

    public TweenMaterialColor[] TweenMatColor { get{ return m_TweenMaterialColor; } }

    /// <summary>
    /// 进入到评分界面的一段特殊相机动画
    /// </summary>
    public CameraAniPack AniPackCameraFirstRound { get{ return m_AniPackCameraFirstRound; } }

    public CameraAniPack[] AniPackCameraMove { get{ return m_AniPackCameraMove; } }

    /// <summary>
    /// 场景相机动画
    /// </summary>
    public CameraAniPack[] AniPackCameraLeftPose { get{ return m_AniPackCameraLeftPose; } }

    /// <summary>
    /// 场景相机动画
    /// </summary>
    public CameraAniPack[] AniPackCameraRightPose { get{ return m_AniPackCameraRightPose; } }

    public Camera MainCamera { get { return m_MainCamera; } }

    public TweenCameraGroup[] CamerAniIn { get { return m_CamerAniIn; } }

    public TweenCameraGroup[] CamerAniOut { get { return m_CamerAniOut; } }

    public Transform TransCameraMain { get { return m_TransCameraMain; } }

    public Transform TransCameraLeft { get { return m_TransCameraLeft; } }

    public Transform TransCameraRight { get { return m_TransCameraRight; } }

    public PlayMakerFSM FsmLeftCatWalk { get { return m_FsmLeftCatWalk; } }

    public PlayMakerFSM FsmRightCatWalk { get { return m_FsmRightCatWalk; } }

    public GameObject ObjBoy { get { return m_ObjBoy; } }

    public GameObject ObjGirl { get { return m_ObjGirl; } }

    public Transform TransHide { get { return m_TransHide; } }

}
