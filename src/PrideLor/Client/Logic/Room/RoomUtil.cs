namespace PrideLor.Client.Logic.Room
{
    /// <summary>
    /// Stage data of the current match that is not read by a stage reader of its own.
    /// </summary>
    public static class RoomUtil
    {
        /// <summary>
        /// The traditional rounds of the match's stage (the server's stage, or the mode's stage
        /// file); null for a kind of data no stage holds.
        /// </summary>
        public static T GetStagePropData<T>() where T : class
        {
            if (typeof(T) == typeof(TranditionalStagePropData))
            {
                byte[] stage = RoomData.byteStage;
                if (stage == null || stage.Length == 0)
                {
                    stage = StageFile.Load(RoomData.PlaySongMode);
                }
                return TranditionalStagePropData.Parse(stage) as T;
            }
            return null;
        }
    }
}
