/*
 * Tracks one touch for the rainbow match. A touch id of -1 means the slot is free. A press records
 * the finger id and screen position and replays a click effect at that point, and a release frees
 * the slot again.
 */
using UnityEngine;

public class RainbowFingerInfo
{
    private RainbowAnimation m_Animation;
    public RainbowFingerInfo(RainbowAnimation ani)
    {
        m_Animation = ani;
        InitData();
    }
    public int m_nTouchID = -1;
    public bool IsTouching()
    {
        return m_nTouchID >= 0;
    }

    public Vector3 m_posTouch = new Vector3();

    private GameObject m_arrClickEffect;

    private void InitData()
    {
        m_arrClickEffect = m_Animation.CreateClickEffect();
    }

    public void ClearData()
    {
        m_nTouchID = -1;
        m_posTouch = Vector3.zero;
    }

    //触摸
    public void OnPress(int nTouchIndex)
    {
        // The argument is a position in this frame's touch list, while the stored fingerId is what
        // identifies the finger across frames.
        Touch t = Input.GetTouch(nTouchIndex);
        
        m_nTouchID = t.fingerId;
        m_posTouch.x = t.position.x;
        m_posTouch.y = t.position.y;
        m_posTouch.z = 0f;
        // Hiding first restarts the effect even when the previous click is still showing.
        HideClickEffect();
        PlayClickEffect(m_posTouch);
    }

    //触摸结束
    public void OnRelease(int nTouchIndex)
    {
        ClearData();
    }


    private void PlayClickEffect(Vector3 pos)
    {
        pos = m_Animation.ConvertOperatorToUI(pos);
        m_arrClickEffect.transform.position = pos;
        m_arrClickEffect.SetActive(true);
    }

    private void HideClickEffect()
    {
        m_arrClickEffect.SetActive(false);
    }
}
