/// <summary>
/// Plays a dialogue story line by line, showing a half-body portrait of each speaker. InitStory
/// starts the PrepareNpc coroutine, which builds one PlayerBase for each ID in the story's NPC list
/// and parks it off-screen before the first line is shown. ID 0 stands for a copy of the main
/// player. SetNewStory reuses those players and jumps straight to the first line. Clicking advances
/// the line, and running past the end or skipping removes the portraits and invokes the callback.
/// ClearStory stops any loading, destroys every player and resets all state.
/// </summary>
public class DanceGroup_BigMamaStoryCtrl : UnityEngine.MonoBehaviour
{
	public delegate void FinishStoryCallback();
	[UnityEngine.SerializeField]
	private UILabel m_LabelName;
	[UnityEngine.SerializeField]
	private UILabel m_LabelContent;
	[UnityEngine.SerializeField]
	private UISprite m_SpriteBlock;
	[UnityEngine.SerializeField]
	private UnityEngine.Camera m_ShowCamera;
	[UnityEngine.SerializeField]
	private UnityEngine.Transform m_TransNpcTL;
	[UnityEngine.SerializeField]
	private UnityEngine.Transform m_TransNpcBR;
	[UnityEngine.SerializeField]
	private UnityEngine.Transform m_TransPlayerTL;
	[UnityEngine.SerializeField]
	private UnityEngine.Transform m_TransPlayerBR;
	private DanceGroup_BigMamaStoryCtrl.FinishStoryCallback m_CallBack;
	private PrideLor.Client.Data.DanceGroup.BigMamaStoryData m_StoryData;
	/// <summary>
	/// Players keyed by story NPC ID, with 0 for the main player's copy; PrepareNpc fills this and
	/// only DestroyNpc empties it.
	/// </summary>
	private System.Collections.Generic.Dictionary<byte, PlayerBase> m_DicNpcPlayer = new System.Collections.Generic.Dictionary<byte, PlayerBase>();
	/// <summary>
	/// Speaker whose portrait was last shown; SetStory keeps it when a line's ID has no loaded
	/// player, so the previous speaker appears again.
	/// </summary>
	private PlayerBase m_curNpcPlayer;
	private int m_nMaxLine;
	private int m_nLineIndex;
	/// <summary>
	/// True while PrepareNpc runs, so ClearStory knows it must close the loading screen that the
	/// stopped coroutine would have closed.
	/// </summary>
	private bool m_bLoadingNpc;
	/// <summary>
	/// Player whose physics are still being built; it is not in the dictionary yet, so ClearStory
	/// destroys it separately.
	/// </summary>
	private PlayerBase m_LoadingNpcPlayer;
	public void InitStory(PrideLor.Client.Data.DanceGroup.BigMamaStoryData storyData, DanceGroup_BigMamaStoryCtrl.FinishStoryCallback callBack)
	{
		if (storyData == null)
		{
			return;
		}
		this.m_StoryData = storyData;
		this.m_CallBack = callBack;
		this.m_SpriteBlock.gameObject.SetActive(true);
		// No line is shown until PrepareNpc has built every player; the block sprite stays active
		// meanwhile.
		base.StartCoroutine(this.PrepareNpc());
	}
	public void SetNewStory(PrideLor.Client.Data.DanceGroup.BigMamaStoryData storyData, DanceGroup_BigMamaStoryCtrl.FinishStoryCallback callBack)
	{
		if (storyData == null)
		{
			return;
		}
		this.m_StoryData = storyData;
		this.m_CallBack = callBack;
		this.m_SpriteBlock.gameObject.SetActive(true);
		// Skips loading and reuses the players already in m_DicNpcPlayer, so a line whose ID was
		// never loaded shows no new portrait.
		this.PrepareLine();
	}
	public void ClearStory()
	{
		// Stopping coroutines first halts PrepareNpc so it cannot add players after DestroyNpc
		// clears the dictionary.
		base.StopAllCoroutines();
		if (this.m_bLoadingNpc)
		{
			this.m_bLoadingNpc = false;
			PrideLor.Client.Logic.Loading.LoadingMgr.ShowLoading(false);
		}
		if (this.m_LoadingNpcPlayer != null)
		{
			// The half-built player is destroyed on the shared coroutine runner, because this
			// component's coroutines were just stopped.
			MainCoroutine.mainCoroutine.StartCoroutine(this.m_LoadingNpcPlayer.DestroyPlayer());
			this.m_LoadingNpcPlayer = null;
		}
		this.m_SpriteBlock.gameObject.SetActive(false);
		this.m_StoryData = null;
		this.m_CallBack = null;
		this.m_nLineIndex = 0;
		this.m_nMaxLine = 0;
		this.m_LabelName.text = string.Empty;
		this.m_LabelContent.text = string.Empty;
		this.DestroyNpc();
	}
	private void OnClickSkipBtn()
	{
		this.m_SpriteBlock.gameObject.SetActive(false);
		// Only the portrait cameras are removed here; the players themselves remain until
		// ClearStory.
		using (System.Collections.Generic.Dictionary<byte, PlayerBase>.Enumerator enumerator = this.m_DicNpcPlayer.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				System.Collections.Generic.KeyValuePair<byte, PlayerBase> current = enumerator.Current;
				if (current.Value != null)
				{
					System.Collections.Generic.KeyValuePair<byte, PlayerBase> current2 = enumerator.Current;
					current2.Value.DestroyUIHalfBodyCamera();
				}
			}
		}
		if (this.m_CallBack != null)
		{
			this.m_CallBack();
		}
	}
	private void OnClickNext()
	{
		this.m_nLineIndex++;
		// Moving past the last line ends the story through the else branch in SetLine.
		this.SetLine(this.m_nLineIndex);
	}
	private void PrepareLine()
	{
		if (this.m_StoryData != null)
		{
			this.m_nMaxLine = this.m_StoryData.m_ListContent.Count;
			this.m_nLineIndex = 0;
			this.SetLine(this.m_nLineIndex);
		}
	}
	private void SetLine(int index)
	{
		// A missing story or an out-of-range index ends the story; with an empty content list the
		// first call ends it at once.
		if (this.m_StoryData != null && index >= 0 && index < this.m_nMaxLine)
		{
			PrideLor.Client.Data.DanceGroup.BigMamaStoryContent content = this.m_StoryData.m_ListContent[index];
			this.SetStory(content);
		}
		else
		{
			this.OnClickSkipBtn();
		}
	}
	private void SetStory(PrideLor.Client.Data.DanceGroup.BigMamaStoryContent content)
	{
		if (content == null)
		{
			return;
		}
		if (this.m_curNpcPlayer != null)
		{
			this.m_curNpcPlayer.DestroyUIHalfBodyCamera();
		}
		// Clears every portrait before choosing the new speaker, so at most one camera is live
		// afterwards.
		using (System.Collections.Generic.Dictionary<byte, PlayerBase>.Enumerator enumerator = this.m_DicNpcPlayer.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				System.Collections.Generic.KeyValuePair<byte, PlayerBase> current = enumerator.Current;
				if (current.Value != null)
				{
					System.Collections.Generic.KeyValuePair<byte, PlayerBase> current2 = enumerator.Current;
					current2.Value.DestroyUIHalfBodyCamera();
				}
			}
		}
		string strName = string.Empty;
		if (content.m_nNpcID != 0)
		{
			PrideLor.Client.Data.DanceGroup.BigMamaNpcData bigMamaNpcByID = PrideLor.Client.Data.StaticData.DanceGroupMgr.GetBigMamaNpcByID(content.m_nNpcID);
			if (bigMamaNpcByID != null)
			{
				// NPC lines get one fixed text and outline colour; player lines below reset both
				// to white and black.
				this.m_LabelName.color = new UnityEngine.Color(0.98039216f, 0.99607843f, 0.54509807f, 1f);
				this.m_LabelName.effectColor = new UnityEngine.Color(0f, 0.11764706f, 0.42352942f, 1f);
				this.m_LabelContent.color = new UnityEngine.Color(0.98039216f, 0.99607843f, 0.54509807f, 1f);
				this.m_LabelContent.effectColor = new UnityEngine.Color(0f, 0.11764706f, 0.42352942f, 1f);
				strName = bigMamaNpcByID.m_strNpcName;
				if (this.m_DicNpcPlayer.ContainsKey(content.m_nNpcID))
				{
					this.m_curNpcPlayer = this.m_DicNpcPlayer[content.m_nNpcID];
				}
			}
		}
		else if (content.m_nNpcID == 0)
		{
			this.m_LabelName.color = UnityEngine.Color.white;
			this.m_LabelName.effectColor = UnityEngine.Color.black;
			this.m_LabelContent.color = UnityEngine.Color.white;
			this.m_LabelContent.effectColor = UnityEngine.Color.black;
			PlayerBase mainPlayer = PrideLor.Client.Logic.CommonLogicData.MainPlayer;
			if (mainPlayer != null && mainPlayer.RoleAttr != null)
			{
				strName = mainPlayer.RoleAttr.RoleName;
			}
			if (this.m_DicNpcPlayer.ContainsKey(content.m_nNpcID))
			{
				this.m_curNpcPlayer = this.m_DicNpcPlayer[content.m_nNpcID];
			}
		}
		if (this.m_curNpcPlayer != null)
		{
			// NPCs and the main player's copy use separate screen anchors and opposite offsets, 5
			// and -5.
			if (!PrideLor.Client.Logic.CommonLogicData.IsMainPlayer(this.m_curNpcPlayer.RoleAttr.RoleID))
			{
				this.m_curNpcPlayer.CreateUIHalfBodyCamera(this.m_TransNpcTL.position, this.m_TransNpcBR.position, this.m_ShowCamera, 5f);
			}
			else
			{
				this.m_curNpcPlayer.CreateUIHalfBodyCamera(this.m_TransPlayerTL.position, this.m_TransPlayerBR.position, this.m_ShowCamera, -5f);
			}
		}
		this.m_LabelName.text = strName;
		this.m_LabelContent.text = content.m_strContent;
	}
	private System.Collections.IEnumerator PrepareNpc()
	{
		PrideLor.Client.Logic.Loading.LoadingMgr.ShowLoading(true);
		this.m_bLoadingNpc = true;
		System.Collections.IEnumerator itor = null;
		// Each ID must appear only once, since Dictionary.Add throws on a repeated key; an ID with
		// no NPC data is skipped and gets no player.
		foreach (byte tempID in this.m_StoryData.m_ListNpcID)
		{
			if (tempID == 0)
			{
				PlayerBase tempPlayer = PlayerManager.CopyLogicDress(PrideLor.Client.Logic.CommonLogicData.MainPlayer, true);
				this.m_LoadingNpcPlayer = tempPlayer;
				itor = tempPlayer.CreatePhysics(false, PrideLor.Client.Common.PhysicsType.PLAYER);
				// Steps the physics coroutine by hand, one frame per step, so m_LoadingNpcPlayer
				// stays set until the build completes.
				while (itor.MoveNext())
				{
					yield return null;
				}
				tempPlayer.cachedTransform.position = new UnityEngine.Vector3(1000f, 0f, 0f);
				tempPlayer.CurrentStyle = PrideLor.Client.Common.PlayerStyleType.World;
				this.m_DicNpcPlayer.Add(0, tempPlayer);
				this.m_LoadingNpcPlayer = null;
			}
			else
			{
				PrideLor.Client.Data.DanceGroup.BigMamaNpcData tempNpcInfo = PrideLor.Client.Data.StaticData.DanceGroupMgr.GetBigMamaNpcByID(tempID);
				if (tempNpcInfo != null)
				{
					PrideLor.Client.Common.BriefAttr roleInfo = new PrideLor.Client.Common.BriefAttr
					{
						m_strRoleName = tempNpcInfo.m_strNpcName,
						m_bIsBoy = (tempNpcInfo.m_nNpcSex == (byte)PrideLor.Client.Common.Sex_Type.Male)
					};
					PlayerBase tempPlayer = PlayerManager.CreateLogic(roleInfo, true, null, null);
					this.m_LoadingNpcPlayer = tempPlayer;
					itor = tempPlayer.CreatePhysics(false, PrideLor.Client.Common.PhysicsType.BIGMAMANPC, tempID);
					while (itor.MoveNext())
					{
						yield return null;
					}
					UnityEngine.Vector3 tempPos = tempPlayer.cachedTransform.position;
					// Spreads players along x so they do not overlap: ID 3 goes to x = 4000, while
					// the main player's copy sits at x = 1000.
					tempPos.x = (tempID + 1) * 1000;
					tempPlayer.cachedTransform.position = tempPos;
					tempPlayer.CurrentStyle = PrideLor.Client.Common.PlayerStyleType.World;
					this.m_DicNpcPlayer.Add(tempID, tempPlayer);
					this.m_LoadingNpcPlayer = null;
				}
			}
		}
		// The first line is shown only after every player exists.
		this.PrepareLine();
		this.m_bLoadingNpc = false;
		PrideLor.Client.Logic.Loading.LoadingMgr.ShowLoading(false);
		yield break;
	}
	private void DestroyNpc()
	{
		if (this.m_curNpcPlayer != null)
		{
			this.m_curNpcPlayer.DestroyUIHalfBodyCamera();
			this.m_curNpcPlayer = null;
		}
		using (System.Collections.Generic.Dictionary<byte, PlayerBase>.Enumerator enumerator = this.m_DicNpcPlayer.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				System.Collections.Generic.KeyValuePair<byte, PlayerBase> current = enumerator.Current;
				PlayerBase value = current.Value;
				if (value != null)
				{
					// Destruction runs on the shared runner, so this component's StopAllCoroutines
					// cannot interrupt it.
					MainCoroutine.mainCoroutine.StartCoroutine(value.DestroyPlayer());
				}
			}
		}
		// Clearing the dictionary lets a later PrepareNpc add the same IDs again without a key
		// clash.
		this.m_DicNpcPlayer.Clear();
	}
}
