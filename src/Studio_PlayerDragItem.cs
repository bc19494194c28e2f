/*
 * Drag handler for the studio view. A one-finger drag pans the scene camera. A two-finger drag
 * pinches, changing the player's scale through StudioData and then re-clamping the camera. Pan
 * limits come from fixed min and max vectors, and the upper y limit rises as the main player's
 * scale grows. m_Cam is taken once in Start from the current scene's camera control.
 */
using UnityEngine;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Studio;


public class Studio_PlayerDragItem : MonoBehaviour
{
    Camera m_Cam;

    /// <summary>
    /// Finger distance at the previous pinch step. It is set on press and updated on every drag, so
    /// each SetScale call receives only the change since the last step.
    /// </summary>
    float m_MultiTouchDistance;
    //摄像机移动范围
    Vector3 m_Min = new Vector3(-1.7f, -2.1f, -7.0f);
    Vector3 m_Max = new Vector3(1.7f, 1.2f, -1.0f);

    //player 拉伸时改变
    float m_Vertical = 440f;
    float m_MoveSpeed = 220f;
    void Start()
    {
        if (CommonLogicData.CurrentSceneBehaviour != null)
        {
            m_Cam = CommonLogicData.CurrentSceneBehaviour.CameraControl.TargetCamera;
        }
    }

    void OnPress(bool bPress)
    {
        if (bPress && Input.touchCount > 1)
        {
            m_MultiTouchDistance = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);  
        }
    }
    
    void OnDrag(Vector2 delta)
    {
        if (Input.touchCount > 1)
        {
            float dis = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
            // Example: the fingers move apart from 200 to 310 pixels, so (310 - 200) / 440 = 0.25
            // is passed on. Pinching inward gives a negative value.
            float scale = (dis - m_MultiTouchDistance) / m_Vertical;
            m_MultiTouchDistance = dis;
            SetScale(scale);
        }
        else
        {
            MoveCamera(delta);
        }
    }

    void MoveCamera(Vector2 pos)
    {
        Vector3 tempPos = m_Cam.transform.localPosition;
        // Subtracting moves the camera against the drag. A horizontal drag of 110 pixels shifts x
        // by -0.5.
        tempPos.x -= pos.x / m_MoveSpeed;
        tempPos.y -= pos.y /m_MoveSpeed ;

        //放大player后修改max范围
        float scale = 0;
        PlayerBase myPlayer = CommonLogicData.MainPlayer;
        if (myPlayer != null)
        {   
             // This is how far the player's x scale is above 1. At localScale.x 1.5 it is 0.5,
             // which gives an upper y limit of 1.2 + 0.5 * 1.8 = 2.1.
             scale = myPlayer.transform.localScale.x - 1;
        }
        float y = m_Max.y + (scale * 1.8f);

        tempPos.x = Mathf.Clamp(tempPos.x, m_Min.x, m_Max.x);
        tempPos.y = Mathf.Clamp(tempPos.y, m_Min.y, y);

        m_Cam.transform.localPosition = tempPos;
    }

    void SetScale(float scale)
    {
        StudioData.SetPlayerScale(scale);
        // A zero move only re-applies the clamp, now using the limits for the new player scale.
        MoveCamera(Vector2.zero);
    }
}
