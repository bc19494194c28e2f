/*
 * Moves the player along camera-relative axes from joystick input, sends movement to the server
 * and keeps the camera trailing the player. Awake fills unset references from the object and scene
 * singletons, and Start sends the initial state. Each Update maps the joystick, throttles messages
 * and smooth-damps the camera. SetSyncMoveInfo pauses or resumes sending, and SetSceneId tags
 * later messages.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Player;
using PrideLor.Client.Network;


public class PlayerMoveController : IPlayerMoveController
{
    [SerializeField]
    private PlayerMovementMotor m_MovementMotor;
    [SerializeField]
    private JoystickControl m_JoystickLeft;
    [SerializeField]
    private Transform m_PlayerTran;
    [SerializeField]
    private Transform m_MainCameraTran;

    public float m_CameraSmoothing = 0.01f;
    public Vector3 m_CameraOffset = new Vector3(0, 1, 0);


    private Quaternion m_ScreenMovementSpace = Quaternion.identity;
    private Vector3 m_ScreenMovementForward = Vector3.zero;
    private Vector3 m_ScreenMovementRight = Vector3.zero;

    private SceneMove m_SceneId = SceneMove.None;

    private Vector3 m_CameraVelocity = Vector3.zero;

    private float m_MoveSendMsgTime = 0;

    private Transform m_MeTran = null;
    private Vector3 m_MoveDirection = Vector3.zero;
    private bool m_bStopSync = false;
    /// <summary>
    /// References left empty in the inspector are looked up here, so the joystick and camera can
    /// still be null if their singletons do not exist yet.
    /// </summary>
    void Awake()
    {
        m_MeTran = transform;
        if (m_MovementMotor == null)
        {
            m_MovementMotor = gameObject.GetComponent<PlayerMovementMotor>();
        }
        if (m_JoystickLeft == null)
        {
            m_JoystickLeft = JoystickControl.Singletion;
        }
        if (m_MainCameraTran == null
            && CSceneBehaviour.Current != null)
        {
            m_MainCameraTran = CSceneBehaviour.Current.CameraControl.Trans;
        }
        if (m_PlayerTran == null)
        {
            m_PlayerTran = transform;
        }
        m_MovementMotor.movementDirection = Vector3.zero;
        m_MovementMotor.facingDirection = Vector3.zero;
    }

    void Start()
    {
        m_ScreenMovementSpace = Quaternion.Euler(0, m_MainCameraTran.eulerAngles.y, 0);
        m_ScreenMovementForward = m_ScreenMovementSpace * Vector3.forward;
        m_ScreenMovementRight = m_ScreenMovementSpace * Vector3.right;

        SendMoveMsg(m_MovementMotor.movementDirection, m_MeTran.position, m_MeTran.rotation.eulerAngles.y);
    }

    void Update()
    {
        if (m_MovementMotor != null
            && m_MainCameraTran != null)
        {
            // Only the camera's yaw is used, so joystick up means the camera's forward flattened
            // onto the ground plane.
            m_ScreenMovementSpace = Quaternion.Euler(0, m_MainCameraTran.eulerAngles.y, 0);
            m_ScreenMovementForward = m_ScreenMovementSpace * Vector3.forward;
            m_ScreenMovementRight = m_ScreenMovementSpace * Vector3.right;

            // While the motor auto-moves or the joystick is missing, the direction is left as is
            // and the joystick singleton is fetched again, which picks it up once it exists.
            if (m_JoystickLeft != null && !m_MovementMotor.m_AutoMove)
            {
                m_MovementMotor.movementDirection = m_JoystickLeft.Position.x * m_ScreenMovementRight + m_JoystickLeft.Position.y * m_ScreenMovementForward;
            }
            else
            {
                m_JoystickLeft = JoystickControl.Singletion;
            }

            // Caps the direction at unit length, whatever set it.
            if (m_MovementMotor.movementDirection.sqrMagnitude > 1)
            {
                m_MovementMotor.movementDirection.Normalize();
            }
            // Time accumulates only on frames where the direction differs from the last one sent,
            // and a message goes out once the total reaches 0.3 s. The timer is not cleared when
            // the direction matches again, so time from earlier changes counts toward the next
            // send.
            if (m_MoveDirection != m_MovementMotor.movementDirection)
            {
                m_MoveSendMsgTime += Time.deltaTime;
                if (m_MoveSendMsgTime >= 0.3)
                {
                    SendMoveMsg(m_MovementMotor.movementDirection, m_MeTran.position, m_MeTran.rotation.eulerAngles.y);
                    m_MoveDirection = m_MovementMotor.movementDirection;
                    m_MoveSendMsgTime = 0;
                }
            }

            Vector3 cameraPosTra = m_PlayerTran.position + m_CameraOffset;
            // A smoothing time of 0.01 s makes the camera trail the player plus offset very
            // closely.
            m_MainCameraTran.position = Vector3.SmoothDamp(m_MainCameraTran.position, cameraPosTra, ref m_CameraVelocity, m_CameraSmoothing);
        }
    }

    private void SendMoveMsg(Vector3 direction, Vector3 position,float orient)
    {
        if (!m_bStopSync)
        {
            // Only x and z of the direction are sent, and the scene id is narrowed to a byte.
            GameMsg_C2S_PlayerMoveTo move = new GameMsg_C2S_PlayerMoveTo()
            {
                m_SceneId = (byte)m_SceneId,
                m_fOrient = orient,
                m_fDirectionX = direction.x,
                m_fDirectionZ = direction.z,
                m_fPosX = position.x,
                m_fPosY = position.y,
                m_fPosZ = position.z
            };
            NetworkMgr.SendMsg(move);
        }
    }

    private void RequestSyncMoveInfo()
    {
        SendMoveMsg(m_MovementMotor.movementDirection, m_MeTran.position, m_MeTran.rotation.eulerAngles.y);
    }


    public override void SetSyncMoveInfo(bool stop)
    {
        m_bStopSync = stop;
        // On resume the motor is told to auto-move toward a point one unit ahead, then the current
        // state is sent so the server gets it at once.
        if (!stop)
        {
            m_MovementMotor.AutoMove(m_MeTran.position + m_MeTran.forward, 0.5f, null);
            RequestSyncMoveInfo();
        }
    }

    public override void SetSceneId(SceneMove sceneID)
    {
        m_SceneId = sceneID;
    }
}
