/*
 * Positions the red envelope slot objects. Each list showing resets every slot to a common start
 * pose, then applies per-slot target poses from a layout array chosen by the visible count. The
 * poses are either tweened with a per-slot delay or set at once, and slots beyond that layout are
 * hidden. A separate pop animation moves, scales and rotates one opened item toward fixed
 * inspector values.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Network.RedEnvelope;

public class RedEnvelope_Animation : MonoBehaviour
{
    /// <summary>
    /// Slot objects in layout order; slot i receives the i-th entry of the chosen layout array.
    /// </summary>
    [SerializeField]
    private GameObject[] m_RedEnvelopeItems;

    [SerializeField]
    private ItemAnimationParam[] m_FiveItemAnimationParams;
    [SerializeField]
    private ItemAnimationParam[] m_FourItemAnimationParams;
    [SerializeField]
    private ItemAnimationParam[] m_ThreeItemAnimationParams;
    [SerializeField]
    private ItemAnimationParam[] m_TwoItemAnimationParams;
    [SerializeField]
    private ItemAnimationParam[] m_OneItemAnimationParams;

    /// <summary>
    /// Start pose that every slot is reset to before a layout is applied.
    /// </summary>
    [SerializeField]
    private Vector3 m_ItemInitPos = Vector3.zero;
    [SerializeField]
    private Vector3 m_ItemInitRot = Vector3.zero;

    /// <summary>
    /// Target of the open pop; its z is copied onto the item before the move starts.
    /// </summary>
    [SerializeField]
    private Vector3 m_ItemPopPos = Vector3.zero;
    [SerializeField]
    private Vector3 m_ItemPopScale = Vector3.zero;




    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < m_RedEnvelopeItems.Length; i++)
        {
            m_RedEnvelopeItems[i].SetActive(false);
        }
    }


    /// <summary>
    /// 显示红包动画
    /// </summary>
    /// <param name="count"></param>
    /// <param name="showType"></param>
    public void ShowRedEnvelopeAnimation(int count, ShowRedEnvelopeType showType)
    {
        // The count picks one of five layout arrays. Zero, negative values and counts above five
        // all fall back to the one-item layout.
        ItemAnimationParam[] animationParam = GetAnimationParam(count);

        for (int i = 0; i < m_RedEnvelopeItems.Length; i++)
        {
            // Scale is reset as well, so scaling left by an earlier tween does not carry into the
            // new layout.
            m_RedEnvelopeItems[i].transform.localScale = Vector3.one;
            m_RedEnvelopeItems[i].transform.localPosition = m_ItemInitPos;
            m_RedEnvelopeItems[i].transform.localEulerAngles = m_ItemInitRot;
            m_RedEnvelopeItems[i].SetActive(true);
        }

        // Each layout entry drives the slot at the same index.
        for (int i = 0; i < animationParam.Length; i++)
        {
            animationParam[i].OnTween(m_RedEnvelopeItems[i], showType);
        }

        // Slots past the layout's length are hidden; with a 3-entry layout and 5 slots, slots 3
        // and 4 are hidden.
        for (int i = animationParam.Length; i < m_RedEnvelopeItems.Length; i++)
        {
            m_RedEnvelopeItems[i].SetActive(false);
        }
    }


    public void ShowRedEnvelopeOpenAnimation(GameObject go)
    {
        // z is set at once, so only x and y change during the 1.2 s move.
        Vector3 pos = go.transform.localPosition;
        pos.z = m_ItemPopPos.z;
        go.transform.localPosition = pos;

        Hashtable hashMove = new Hashtable();
        hashMove.Add("position", m_ItemPopPos);
        hashMove.Add("time", 1.2f);
        hashMove.Add("isLocal", true);
        hashMove.Add("easetype", iTween.EaseType.easeInOutCubic);

        iTween.MoveTo(go, hashMove);

        Hashtable hashScale = new Hashtable();
        hashScale.Add("scale", m_ItemPopScale);
        hashScale.Add("time", 1.2f);
        hashScale.Add("isLocal", true);
        hashScale.Add("easetype", iTween.EaseType.easeInOutCubic);

        iTween.ScaleTo(go, hashScale);

        // The rotation back to zero finishes in 0.5 s, before the 1.2 s move and scale end.
        Hashtable hashRotate = new Hashtable();
        hashRotate.Add("rotation", Vector3.zero);
        hashRotate.Add("time", 0.5f);
        hashRotate.Add("isLocal", true);
        hashRotate.Add("easetype", iTween.EaseType.easeInOutCubic);
        iTween.RotateTo(go, hashRotate); 
    }


    private ItemAnimationParam[] GetAnimationParam(int count)
    {
        switch (count)
        {
            case 5:
                return m_FiveItemAnimationParams;
            case 4:
                return m_FourItemAnimationParams;
            case 3:
                return m_ThreeItemAnimationParams;
            case 2:
                return m_TwoItemAnimationParams;
            default:
                return m_OneItemAnimationParams;
        }
    }
    /// <summary>
    /// 动画控制
    /// </summary>
    [System.Serializable]
    private class ItemAnimationParam
    {
        /// <summary>
        /// Delay in seconds before this slot's tweens start; different values stagger the slots.
        /// </summary>
        [SerializeField]
        private float m_WaitTime;
        [SerializeField]
        private Vector3 m_ToPos = Vector3.zero;
        [SerializeField]
        private Vector3 m_ToRot = Vector3.zero;

        /// <summary>
        /// Animation tweens to the target over 0.5 s after m_WaitTime. Direct places the slot at
        /// its target immediately, with no tween.
        /// </summary>
        public void OnTween(GameObject go, ShowRedEnvelopeType showType)
        {
            if (showType == ShowRedEnvelopeType.Animation)
            {
                Hashtable hashMove = new Hashtable();
                hashMove.Add("position", m_ToPos);
                hashMove.Add("time", 0.5f);
                hashMove.Add("isLocal", true);
                hashMove.Add("delay", m_WaitTime);
                hashMove.Add("easetype", iTween.EaseType.easeInOutCubic);

                iTween.MoveTo(go, hashMove);

                Hashtable hashRotation = new Hashtable();
                hashRotation.Add("rotation", m_ToRot);
                hashRotation.Add("time", 0.5f);
                hashRotation.Add("isLocal", true);
                hashRotation.Add("delay", m_WaitTime);
                hashRotation.Add("easetype", iTween.EaseType.easeInOutCubic);
                iTween.RotateTo(go, hashRotation);
            }
            else
            {
                go.transform.localPosition = m_ToPos;
                go.transform.localEulerAngles = m_ToRot;
            }
        }
    }

    public enum ShowRedEnvelopeType : byte
    {
        Animation,
        Direct,
    }
}
