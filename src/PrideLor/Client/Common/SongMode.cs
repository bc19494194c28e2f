namespace PrideLor.Client.Common
{
	public enum SongMode : byte
	{
		/// <summary>
		/// The playable modes are 1 to 8; None and Max (9) are bounds.
		/// </summary>
		None = 0,
		Taiko = 1,
		Tradition = 2,
		Osu = 3,		// OSU
		Rhythm = 4,		// Rhythm
		HeartBeat = 5,	// HeartBeat
		Audition = 6,	// Audition
		Rainbow = 7,	// Rainbow
		SuperOsu = 8,	// SuperOsu
		Max = 9,
		RandomMode = None,	// the room leaves the mode to chance
		TeacherClassRoom = Tradition,	// the teaching guide of a new role
		ModeAll = None,	// every mode may be played
		Teaching = TeacherClassRoom	// the teaching guide of a new role
	}

	public enum SongLevel : byte
	{
		/// <summary>
		/// The levels are 1 to 3; Max is 4.
		/// </summary>
		None = 0,
		Easy = 1,
		Normal = 2,
		Hard = 3,
		Max = 4
	}
}
