namespace PrideLor.Client.Logic.CatTreasure
{
    /// <summary>
    /// The cat treasure window's clips; the value is the index in CatTreasure_Control.m_AnimationClips.
    /// End is the "no clip" value.
    /// </summary>
    public enum CatTreasureAni : byte
    {
        RockJinquanOnce = 0,
        RockJinquanFive,
        RockBindMBOnce,
        RockBindMBFive,
        JinquanSwitch,
        BindMbSwitch,
        RotarySwitch,
        SpecialReward,
        JinBiFly,
        Max,
        End,
    }

    /// <summary>
    /// Index in CatTreasure_Control.m_TreasureParticle; slots 4 and 5 are the special and free effects.
    /// </summary>
    public enum CatParticle : byte
    {
        Jinquan_OncePs = 0,
        Jinquan_FivePs = 1,
        BindMB_OncePs = 2,
        BindMB_FivePs = 3,
        Max = 6,
    }
}
