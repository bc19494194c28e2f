using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays children out in rows of at most m_nMaxPerLine, centring each row horizontally and the block
/// of rows vertically around the local origin.
/// </summary>
public class UICenterGrid : MonoBehaviour
{
	//自己定义每行多少个Item
	[SerializeField] private int		m_nMaxPerLine;

	//每个Item间的间距
	[SerializeField] private float		m_nCellWidth	= 200;
	[SerializeField] private float		m_nCellHeight	= 200;
	
	public	List<GameObject>	m_listObjs			= new List<GameObject>();

	private void	Start()
	{
		RepositionNow();
	}
	
	public void AddItemToGrid(GameObject go)
	{
		m_listObjs.Add(go);
	}
	
	//Item的排序方法
	public void RepositionNow()
	{
		float yLength = 0;
		float xLength = 0;
		
		int LineCount = 1;
		// Zero means no row limit: everything goes on one row.
		if (m_nMaxPerLine != 0)	//防止除数为0
		{
			// Ceiling division, e.g. 7 items with 3 per line gives 3 rows.
			LineCount = (m_listObjs.Count + m_nMaxPerLine - 1) / m_nMaxPerLine;
		}
		
		if (LineCount == 1)
		{
			yLength = 0;
		}
		else
		{
			yLength = (m_nCellHeight * (LineCount - 1)) / 2;
		}
		
		// Starts one cell above the first row because the loop subtracts a cell height before
		// placing each row.
		yLength += m_nCellHeight;
		// Starting index at the limit makes the first item open a new row.
		int index = m_nMaxPerLine;
		LineCount = -1;

		for (int i = 0; i < m_listObjs.Count; ++i)
		{
			if (index == m_nMaxPerLine)
			{
				index = 0;
				yLength -= m_nCellHeight;
				LineCount++;

				//每行都从中间排列
				if (m_nMaxPerLine == 0)
				{
					xLength = - (m_listObjs.Count - 1) * m_nCellWidth / 2;
				}
				else
				{
					// BackNum is one less than the number of items after this row; zero or more
					// means the row is full. Otherwise the last row is centred on its own count,
					// e.g. 2 items with width 200 start at x = -100.
					int BackNum = m_listObjs.Count - 1 - ((LineCount + 1) * m_nMaxPerLine);
					if (BackNum >= 0)
					{
						xLength = - (m_nMaxPerLine - 1) * m_nCellWidth / 2;
					}
					else
					{
						xLength = - (BackNum + m_nMaxPerLine) * m_nCellWidth / 2;
					}
				}
			}
			
			m_listObjs[i].transform.localPosition = new Vector3(xLength , yLength, 0);
			xLength += m_nCellWidth;
			index++;
		}
	}
	
	//清除数据
	public void Clear()
	{
		m_listObjs.Clear();
	}
}
