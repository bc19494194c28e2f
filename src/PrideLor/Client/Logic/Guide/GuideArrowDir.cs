namespace PrideLor.Client.Logic.Guide
{
    /// <summary>
    /// None is last, at 4, not 0, so a default value means left-to-right rather than no arrow.
    /// </summary>
    public enum GuideArrowDir : byte
    {
        L2R,
        R2L,
        T2B,
        B2T,
        None,
        // Other names callers give the same directions (the way the arrow points).
        Left = R2L,
        LEFT = R2L,
        ZUO = R2L,
        DIR_LEFT = R2L,
        ARR_DIR_LEFT = R2L,
        Right = L2R,
        East = L2R,
        GuideArrowDir_Right = L2R,
        Up = B2T,
        SHANG = B2T,
        eUp = B2T,
        DIR_UP = B2T,
        Dir_PointUp = B2T,
        Down = T2B,
        DOWN = T2B,
        DIR_DOWN = T2B,
        ARR_DIR_DOWN = T2B,
        Dir_ThrowDown = T2B,
        // Directions callers name that none of the above plainly means.
        UpLeft = 5,
        L2B = 6,
        f = 7,
        c = 8,
        RightUp = 9,
        LeftDown = 10
    }
}
