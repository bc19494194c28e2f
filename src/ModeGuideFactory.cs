/*
 * Turns a song mode into a guide descriptor that answers four questions: whether to load an NPC
 * guide, which guide UI to open, whether to load guide music, and which mode the guide plays.
 * ModeGuideFactory.Create switches on the mode and returns a fresh descriptor, and each subclass
 * returns fixed constants. A mode with no case returns null, so callers must check the result
 * before using it.
 */
using PrideLor.Client.Common;

/// <summary>
/// The contract is answered entirely by constants, so instances carry no state.
/// </summary>
public abstract class ModeGuideBase
{
    /// <summary>
    /// 进入某个模式，是否需要加载NPCGuide
    /// </summary>
    /// <returns></returns>
    public abstract bool NeedLoadNPCGuide();
    /// <summary>
    /// 进入某个模式，是否需要加载指引界面
    /// </summary>
    /// <returns></returns>
    public abstract UIFlag GuideUIFlag();

    /// <summary>
    /// 是否需要加载指引音乐
    /// </summary>
    /// <returns></returns>
    public abstract bool NeedLoadGuideMusic();

    /// <summary>
    /// 获取指引模式
    /// </summary>
    /// <returns></returns>
    public abstract SongMode GuideSongMode();
}

public class ModeGuideFactory
{
    /// <summary>
    /// Builds a new object on every call. Example: SongMode.Tradition yields TranditionGuide, which
    /// answers true, ui_guide, true and Tradition; any mode without a case leaves guide null.
    /// </summary>
    public static ModeGuideBase Create(SongMode mode)
    {
        ModeGuideBase guide = null;
        switch (mode)
        {
            case SongMode.Tradition:
                guide = new TranditionGuide();
                break;
            case SongMode.Rhythm:
                guide = new RhythmGuide();
                break;
            case SongMode.Audition:
                guide = new AudtionGuide();
                break;
            case SongMode.Rainbow:
                guide = new RainbowGuide();
                break;
            case SongMode.Osu:
                guide = new OsuGuide();
                break;
            case SongMode.SuperOsu:
                guide = new SuperOsuGuide();
                break;
        }
        return guide;
    }
}

/// <summary>
/// One of two guides, with OsuGuide, that ask for both the NPC guide and guide music.
/// </summary>
public class TranditionGuide : ModeGuideBase
{
    public override bool NeedLoadNPCGuide()
    {
        return true;
    }

    public override UIFlag GuideUIFlag()
    {
        return UIFlag.ui_guide;
    }

    public override bool NeedLoadGuideMusic()
    {
        return true;
    }

    public override SongMode GuideSongMode()
    {
        return SongMode.Tradition;
    }
}

/// <summary>
/// RhythmGuide, AudtionGuide, RainbowGuide and SuperOsuGuide all answer false to both load
/// questions and differ only in their UI flag and mode.
/// </summary>
public class RhythmGuide : ModeGuideBase
{
    public override bool NeedLoadNPCGuide()
    {
        return false;
    }

    public override UIFlag GuideUIFlag()
    {
        return UIFlag.ui_guiderhythm;
    }

    public override bool NeedLoadGuideMusic()
    {
        return false;
    }

    public override SongMode GuideSongMode()
    {
        return SongMode.Rhythm;
    }
}

public class AudtionGuide : ModeGuideBase
{
    public override bool NeedLoadNPCGuide()
    {
        return false;
    }

    public override UIFlag GuideUIFlag()
    {
        return UIFlag.ui_guideaudition;
    }

    public override bool NeedLoadGuideMusic()
    {
        return false;
    }

    public override SongMode GuideSongMode()
    {
        return SongMode.Audition;
    }
}

public class RainbowGuide : ModeGuideBase
{
    public override bool NeedLoadNPCGuide()
    {
        return false;
    }

    public override UIFlag GuideUIFlag()
    {
        return UIFlag.ui_guiderainbow;
    }

    public override bool NeedLoadGuideMusic()
    {
        return false;
    }

    public override SongMode GuideSongMode()
    {
        return SongMode.Rainbow;
    }
}
/// <summary>
/// Gives the same true/true answers as TranditionGuide but opens its own guide UI.
/// </summary>
public class OsuGuide : ModeGuideBase
{
    public override bool NeedLoadNPCGuide()
    {
        return true;
    }

    public override UIFlag GuideUIFlag()
    {
        return UIFlag.ui_guideosu;
    }

    public override bool NeedLoadGuideMusic()
    {
        return true;
    }

    public override SongMode GuideSongMode()
    {
        return SongMode.Osu;
    }
}

/// <summary>
/// A separate class that does not take OsuGuide's answers, so it loads neither the NPC guide nor
/// the music.
/// </summary>
public class SuperOsuGuide : ModeGuideBase
{
    public override bool NeedLoadNPCGuide()
    {
        return false;
    }

    public override UIFlag GuideUIFlag()
    {
        return UIFlag.ui_guidesuperosu;
    }

    public override bool NeedLoadGuideMusic()
    {
        return false;
    }

    public override SongMode GuideSongMode()
    {
        // Each GuideSongMode returns the same mode the factory matched to create the object.
        return SongMode.SuperOsu;
    }
}
