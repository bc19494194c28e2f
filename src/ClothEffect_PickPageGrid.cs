/*
 * Places an item instance under the slot transform at the given index and resets its local
 * position to zero and its local scale to one. A null object is logged and skipped, and an index
 * past the slot array is ignored.
 */
using PrideLor.Client.Common;
using UnityEngine;

public class ClothEffect_PickPageGrid : MonoBehaviour
{

	#region 控件列表
	[SerializeField]
    Transform[] m_ItemArray;
	#endregion

    public void AddItemToGrid(GameObject go, int index)
    {
        if (go == null)
        {
            Debug.Log("Add Item to Grid Error: GameObject is null");
            return;
        }

        if (index >= m_ItemArray.Length)
        {
            return;
        }

        Transform itemTran = m_ItemArray[index];
        // 设置父节点
        go.transform.parent = itemTran;
        // 设定归零
        go.transform.localPosition = Vector3.zero;
        // 设定缩放
        go.transform.localScale = Vector3.one;
    }

}
