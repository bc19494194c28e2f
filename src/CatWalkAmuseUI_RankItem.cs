/*
 * Shows one rank entry's position, name and score, or "--" in all three labels after a reset.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network.CatWalk;

public class CatWalkAmuseUI_RankItem : MonoBehaviour {
	
	[SerializeField]
	private UILabel 			    m_txtRank;

	[SerializeField]
	private UILabel				    m_txtName;

	[SerializeField]
	private UILabel				    m_txtScore;
	
	public void InitRankListItem(TShowTopInfo itemInfo, int nIndex)
	{
        // Resetting first means a null itemInfo leaves every label at "--".
        ReleaseRankListItem();

		if (itemInfo != null)
		{
			if (m_txtRank != null)
			{
				// Zero-based nIndex becomes the one-based rank shown.
				m_txtRank.text = (nIndex + 1).ToString();
			}

            if (m_txtName != null)
			{
				m_txtName.text = itemInfo.m_strName;
			}

			if (m_txtScore != null)
			{
				// The value is in hundredths of a percent: 1250 shows "12.5%".
				float fScore = (float)itemInfo.m_nAddition / 100;

				m_txtScore.text = fScore.ToString() + "%";
            }
		}
	}

	public void ReleaseRankListItem()
	{
		if (m_txtRank != null)
		{
			m_txtRank.text = "--";
		}

        if (m_txtName != null)
		{
			m_txtName.text = "--";
		}

		if (m_txtScore != null)
		{
			m_txtScore.text = "--";
		}
	}
}
