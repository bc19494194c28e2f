/*
 * Splits a list of ApplyMemberInfo into fixed-size pages and tracks a one-based current page.
 * SetPageItemsMaxNum and SetDataSource must be called before any paging, because the page count
 * and page slices read both values. GetPageCount recomputes and caches PageCount, and setting
 * CurPageNumber calls it to clamp the page.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.DanceGroup;

public class DividePagUseCases 
{
    int m_CurPageNumber;
    int m_PageCount;
    int m_PageItemsMaxNum;
    List<ApplyMemberInfo> m_DataSource;

    public int CurPageNumber
    {
        get
        {
            return m_CurPageNumber;
        }
        set
        {
            m_CurPageNumber = value;
            // Clamp into the range 1 to the page count; with no data the count is 0, so the result
            // is 1.
            if (m_CurPageNumber> GetPageCount())
            {
                m_CurPageNumber = m_PageCount;
            }
            if (m_CurPageNumber < 1)
            {
                m_CurPageNumber = 1;
            }
        }
    }

    public int PageCount
    {
        get
        {
            return m_PageCount;
        }
    }

    public DividePagUseCases() 
	{
		m_CurPageNumber = 1;
		m_PageCount = 0;
	}

    public void SetPageItemsMaxNum(int pageItemsMaxNum)
    {
        m_PageItemsMaxNum = pageItemsMaxNum;
    }

    public void SetDataSource(List<ApplyMemberInfo> dataSource) 
    {
        m_DataSource = dataSource;
    }

    public int GetPageCount() 
    {
        int allItemNum = m_DataSource.Count;
        
        // Ceiling division: 23 items at 10 per page give 2 full pages plus a remainder of 3, so 3
        // pages.
        int pageCount = allItemNum / m_PageItemsMaxNum;
        int remainItem = allItemNum % m_PageItemsMaxNum;
        if (remainItem != 0)
		{
            pageCount++;
		}

        m_PageCount = pageCount;
        return m_PageCount;
    }

    public List<ApplyMemberInfo> GetCurrentPageItems() 
    {
        int curPageItemNumber = GetCurPageItemCount();

        if (curPageItemNumber == 0)
        {
            return null;
        }

        List<ApplyMemberInfo> curPageItems = new List<ApplyMemberInfo>();
        // For page 3 with 10 items per page, begin is 20, and the 3 items at indices 20 to 22 of
        // 23 are copied.
        int begin = m_PageItemsMaxNum * (m_CurPageNumber - 1);
        ListCopyTo(m_DataSource, curPageItems, begin, curPageItemNumber);

        return curPageItems;
    }

    int GetCurPageItemCount() 
    {
        int allItemNum = m_DataSource.Count;

        int curPageItemNumber;

        // The last, partial page holds the count mod the page size: page 3 of 23 items at 10 each
        // gives 30 > 23, so 3 items.
        if (m_CurPageNumber * m_PageItemsMaxNum > m_DataSource.Count)
        {
            curPageItemNumber = allItemNum % m_PageItemsMaxNum;
        }
		else
		{
			curPageItemNumber = m_PageItemsMaxNum;
		}
        return curPageItemNumber;
    }

    void ListCopyTo(List<ApplyMemberInfo> sourceList, List<ApplyMemberInfo> aimList,int begin,int num)
    {
        for (int i = 0; i < num; i++)
        {
            int index = begin + i;
            aimList.Add(sourceList[index]);
        }
    }
}
