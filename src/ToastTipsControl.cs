/*
 * Shows toast tips requested by the "TOASTTIPS_SHOW" message, stacking them with a cap on how many
 * are visible at once and reusing item objects. ShowToast finds the anchor transform for the
 * requested position and recycles the oldest items until the count is below the cap. It then takes
 * an item from the cache or instantiates the prefab, prepares it, and pushes earlier items up by
 * its background height before starting its fade tween. Items come back through RecycleItem, which
 * resets and hides them and queues them for reuse. The listener is registered only while the
 * component is enabled.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ToastTipsControl : MonoBehaviour
{
    [SerializeField]
    private Camera m_Camera = null;
    [SerializeField]
    private Transform m_TransTL = null;
    [SerializeField]
    private Transform m_TransTop = null;
    [SerializeField]
    private Transform m_TransTR = null;
    [SerializeField]
    private Transform m_TransLeft = null;
    [SerializeField]
    private Transform m_TransCenter = null;
    [SerializeField]
    private Transform m_TransRight = null;
    [SerializeField]
    private Transform m_TransBL = null;
    [SerializeField]
    private Transform m_TransBottom = null;
    [SerializeField]
    private Transform m_TransBR = null;
    [SerializeField]
    private Transform m_TransDefault = null;

    [SerializeField]
    private GameObject m_TipsItem = null;
    [SerializeField]
    private Transform m_TipsParent = null;
    private ToastTipsItem m_SingleTipsItem = null;

    /// <summary>
    /// Upper bound on items shown together; read through MaxMultiCount, which raises values below 2
    /// to 2.
    /// </summary>
    [SerializeField]
    private int m_MaxMultiCount = 2;
    /// <summary>
    /// Items currently shown, oldest first; index 0 is the first one recycled when the cap is
    /// reached.
    /// </summary>
    private List<ToastTipsItem> m_MultiItemList = new List<ToastTipsItem>();
    /// <summary>
    /// Hidden items ready for reuse; OccupyItem dequeues from here before it instantiates a new
    /// prefab copy.
    /// </summary>
    private Queue<ToastTipsItem> m_ItemListCache = new Queue<ToastTipsItem>();

    public Camera ToastCamera
    {
        get { return m_Camera; }
    }
    /// <summary>
    /// Clamps the serialized field in place, e.g. 0 or 1 becomes 2, so at least two toasts can be
    /// visible.
    /// </summary>
    private int MaxMultiCount
    {
        get
        {
            if (m_MaxMultiCount < 2)
            {
                m_MaxMultiCount = 2;
            }
            return m_MaxMultiCount;
        }
    }
    private void OnEnable()
    {
        // The payload is expected to be a ToastTipInfo; anything else makes ShowToast log an error
        // and show nothing.
        Messenger<object>.AddListener("TOASTTIPS_SHOW", ShowToast);
    }
    private void OnDisable()
    {
        Messenger<object>.RemoveListener("TOASTTIPS_SHOW", ShowToast);
    }
    /// <summary>
    /// Called by ToastTipsItem when its alpha tween ends, and by ShowToast when the cap is hit.
    /// ResetState fires the item's finish callback, stops its move tween and returns it to local
    /// origin before it is hidden. An item found in neither the single slot nor the shown list is
    /// hidden but not queued, and an error is logged.
    /// </summary>
    public void RecycleItem(ToastTipsItem item)
    {
        if (item != null)
        {
            item.ResetState();
            item.gameObject.SetActive(false);
            if (m_SingleTipsItem == item)
            {
                m_SingleTipsItem = null;
                m_ItemListCache.Enqueue(item);
            }
            else if (m_MultiItemList.Contains(item))
            {
                m_MultiItemList.Remove(item);
                m_ItemListCache.Enqueue(item);
            }
            else
            {
                Debug.LogError("ToastTipsControl.DequeueItem.All Showing Items do not contains item");
            }
        }
    }

    private void ShowToast(object obj)
    {
        ToastTipInfo toastInfo = obj as ToastTipInfo;
        if (toastInfo != null)
        {
            Transform toastTrans = GetTransByToastPos(toastInfo.m_TipsPos);
            //超出最大单次显示数
            while (m_MultiItemList.Count >= MaxMultiCount)
            {
                RecycleItem(m_MultiItemList[0]);
            }
            ToastTipsItem curItem = OccupyItem();
            if (curItem != null)
            {
                // PrepareToast must run before BgHeight is read, because it resizes the background
                // to the text; that height is the distance older items move up.
                curItem.PrepareToast(toastInfo, toastTrans, this);
                //对先前显示的向上推动一个curItem的高度
                Vector3 moveDistance = curItem.BgHeight * Vector3.up;
                //move to top
                ToastTipsItem item = null;
                for (int i = 0; i < m_MultiItemList.Count; i++)
                {
                    item = m_MultiItemList[i];
                    if (item != null)
                    {
                        item.TweenMove(moveDistance);
                    }
                }
                // Added after the move loop so the new item is not pushed up with the others; it
                // becomes the newest entry at the end of the list.
                m_MultiItemList.Add(curItem);
                curItem.StartTween();
            }
            else
            {
                Debug.LogError("ToastTipsControl.ShowToast.curItem can not be null");
            }
        }
        else
        {
            Debug.LogError("ToastTipsControl.ShowToast.data can not be null");
        }

    }
    /// <summary>
    /// 根据不同的pos 得出对应的Transform
    /// </summary>
    private Transform GetTransByToastPos(ToastPos pos)
    {
        // Maps each ToastPos value to its serialized anchor; an unknown value logs an error and
        // yields null, and SetOffset then leaves the item where it is.
        Transform toastTrans = null;
        switch (pos)
        {
            case ToastPos.TopLeft:
                toastTrans = m_TransTL;
                break;
            case ToastPos.Top:
                toastTrans = m_TransTop;
                break;
            case ToastPos.TopRight:
                toastTrans = m_TransTR;
                break;
            case ToastPos.Left:
                toastTrans = m_TransLeft;
                break;
            case ToastPos.Center:
                toastTrans = m_TransCenter;
                break;
            case ToastPos.Right:
                toastTrans = m_TransRight;
                break;
            case ToastPos.BottomLeft:
                toastTrans = m_TransBL;
                break;
            case ToastPos.Bottom:
                toastTrans = m_TransBottom;
                break;
            case ToastPos.BottomRight:
                toastTrans = m_TransBR;
                break;
            case ToastPos.Default:
                toastTrans = m_TransDefault;
                break;
            default:
                Debug.LogError("ToastTipsControl.SetOffset.Invalid pos " + pos);
                break;
        }
        return toastTrans;
    }

    /// <summary>
    /// Returns an activated item, reusing a cached one or instantiating the prefab under
    /// m_TipsParent. A copy lacking a ToastTipsItem component is destroyed. Null is returned when
    /// no item could be produced, and ShowToast then logs an error.
    /// </summary>
    private ToastTipsItem OccupyItem()
    {
        ToastTipsItem item = null;
        if (m_ItemListCache.Count > 0)
        {
            item = m_ItemListCache.Dequeue();
        }
        else if (m_TipsItem != null)
        {
            GameObject itemObj = GameObject.Instantiate(m_TipsItem) as GameObject;
            if (itemObj != null)
            {
                item = itemObj.GetComponent<ToastTipsItem>();
                if (item != null)
                {
                    // The parent is set before the prefab's local position, rotation and scale are
                    // copied, so those values apply relative to m_TipsParent.
                    itemObj.transform.parent = m_TipsParent;
                    itemObj.transform.localPosition = m_TipsItem.transform.localPosition;
                    itemObj.transform.localRotation = m_TipsItem.transform.localRotation;
                    itemObj.transform.localScale = m_TipsItem.transform.localScale;
                }
                else
                {
                    GameObject.Destroy(itemObj);
                    Debug.LogError("ToastTipsControl.OccupyItem.GetComponent<ToastTipsItem> fail");
                }
            }
            else
            {
                Debug.LogError("ToastTipsControl.OccupyItem.Instantiate fail");
            }
        }
        if (item != null)
        {
            item.gameObject.SetActive(true);
        }
        else
        {
            Debug.Log("ToastTipsControl.OccupyItem.Occupy an item fail");
        }
        return item;
    }
}
