using System.Collections.Generic;

namespace PrideLor.Client.Loader
{
	#region state define
	/// <summary>
	/// Trans lists the transitions that leave this state.
	/// </summary>
	public class AniState
	{
		public string Name { get; set; }
		public float Speed { get; set; }
		public string Motion { get; set; }
		public List<TranState> Trans = new List<TranState>();
	}
	#endregion

	#region trans define
	public class TranState
	{
		public string SrcState { get; set; }		//source state
		public string DestState { get; set; }		//dest state
		public float TranOffset { get; set; }		//transition offset
		public float TranDuration { get; set; }		//transition duration
		public float ExitTime { get; set; }			//this transition exit time
		/// <summary>
		/// Set true for the boy motion, false for the girl motion.
		/// </summary>
		public bool IsBoy { get; set; }				//boy motion or girl motion
	}
	#endregion
}
