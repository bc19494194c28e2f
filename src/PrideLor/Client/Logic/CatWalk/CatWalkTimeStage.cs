namespace PrideLor.Client.Logic.CatWalk
{
    /// <summary>
    /// The client's catwalk stages in time order. The timetable names its rows SigningUp,
    /// Matching, Preparing, Entering, Fighting, End; the backstage screens name the same periods
    /// by what the player may do in them, so Preparing is BackstageNormal, Entering is
    /// BackstageLock and Fighting is PKing for a fighter, BackstagePhoto for an onlooker.
    /// </summary>
    public enum CatWalkTimeStage : byte
    {
        None = 0,
        SigningUp = 1,
        Matching = 2,
        Preparing = 3,
        BackstageNormal = Preparing,
        Entering = 4,
        BackstageLock = Entering,
        Fighting = 5,
        PKing = Fighting,
        BackstagePhoto = 6,
        End = 7
    }
}
