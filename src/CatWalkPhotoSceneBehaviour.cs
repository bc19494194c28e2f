/*
 * Holds inspector-assigned references for a photo scene: win and lose anchor transforms, win and
 * lose pose clips, and boy and girl prefabs. Each is exposed as a read-only property, and the
 * class has no logic of its own.
 */
using UnityEngine;

public class CatWalkPhotoSceneBehaviour : MonoBehaviour
{
    [SerializeField]
    Transform [] m_tranAnchorWin;
    [SerializeField]
    Transform [] m_tranAnchorLose;
    [SerializeField]
    AnimationClip[] m_aniWinPose;
    [SerializeField]
    AnimationClip[] m_aniLosePose;
    [SerializeField]
    GameObject m_preBoy;
    [SerializeField]
    GameObject m_preGirl;

    public GameObject PreBoy { get { return m_preBoy; } }
    public GameObject PreGirl { get { return m_preGirl; } }

    public Transform[] TranAnchorWin { get { return m_tranAnchorWin; } }
    public Transform[] TranAnchorLose { get { return m_tranAnchorLose; } }

    public AnimationClip[] AniWinPose { get { return m_aniWinPose; } }
    public AnimationClip[] AniLosePose {  get { return m_aniLosePose; } }



}
