/*
 * Computes the SNS page count and starts or refreshes the SNS list; InitSns always resets it to
 * page zero.
 */
using UnityEngine;
using PrideLor.Client.Logic.MsgBox;

public class MsgBoxUI_Sns : MonoBehaviour
{
    [SerializeField]
    private MsgBoxUI_SnsList    m_SnsList;

    [SerializeField]
    private int                 m_nItemCount;

    private int                 m_nMaxCount;

    public int ItemCount
    {
        get
        {
            return m_nItemCount;
        }
    }

    public int MaxCount
    {
        get
        {
            return m_nMaxCount;
        }
    }

    public void InitSns()
    {
        if (ItemCount == 0)
        {
            m_nMaxCount = 0;
        }
        else
        {
            // Ceiling division: 7 messages at 3 per page give (7 + 2) / 3 = 3 pages; a zero
            // per-page count yields zero pages instead of dividing by zero.
            m_nMaxCount = (MsgBoxData.SnsCount + ItemCount - 1) / ItemCount;
        }

        m_SnsList.InitSnsList(0);
    }

    public void RefreshSns()
    {
        m_SnsList.RefreshSnsList();
    }
}
