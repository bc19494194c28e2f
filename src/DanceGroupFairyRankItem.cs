using UnityEngine;

/// <summary>
/// One row in the ranking: name, score and an optional rank badge.
/// </summary>
public class DanceGroupFairyRankItem : DragpanelItem {
	#region variables

	[SerializeField]
	UILabel m_LblName;

	[SerializeField]
	UILabel m_LblScore;

	[SerializeField]
	UISprite m_SprRank;

	#endregion

	#region properties


	#endregion

	#region override


	#endregion

	#region implement methods

	public void SetRankItem(string name,string score,string rank)
	{
		m_LblName.text = name;
		m_LblScore.text = score;

		// When the rank name is empty the sprite is hidden; a call with a name
		// shows it again, so a reused row keeps its badge.
		if (!string.IsNullOrEmpty (rank)) {
			m_SprRank.gameObject.SetActive (true);
			m_SprRank.spriteName = rank;
			// The sprite is scaled to match the size of its atlas frame.
			m_SprRank.cachedTransform.localScale = GlobalFunc.SpriteScale (m_SprRank.atlas, rank);
		} else {
			m_SprRank.gameObject.SetActive (false);
		}
	}

	#endregion

	#region helper methods

	#endregion

	#region helper class
	#endregion
}
