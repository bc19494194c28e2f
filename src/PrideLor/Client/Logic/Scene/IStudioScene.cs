using UnityEngine;

using PrideLor.Client;
using PrideLor.Client.Common;
using PrideLor.Client.Data;

using PrideLor.Client.Data.CatWalk;
using PrideLor.Client.Data.Scene;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Logic.Studio;
using PrideLor.Client.Network;

namespace PrideLor.Client.Logic.Scene
{
	/// <summary>
	/// Studio scene.
	/// </summary>
	public abstract class IStudioScene : IScenceType
	{
		public abstract void PlayGroupActionPostion();
		public abstract void ResetPlayerPostion();
		public abstract void NewPlayerEnter( StudioPlayerInfo info, bool bNewStyle );
		/// <summary>
		/// nPos is the seat index that the group action clips use to pick a position clip.
		/// </summary>
		public abstract void ChangePosition(byte nPos, PlayerBase player);

		/// <summary>
		/// To sequence curtain.
		/// </summary>
		public abstract void ToSequenceCurtain( StudioType studioType );

		/// <summary>
		/// Gets the next curtain ID.
		/// </summary>
		/// <returns></returns>
		public abstract ushort GetNextCurtainID();
		
		/// <summary>
		/// Changes the curtain.
		/// </summary>
		public abstract void ChangeCurtain(StudioType studioType ,ushort curtainID);
	}

}
