using PrideLor.Client.Common;

/// <summary>
/// What the star show window gets when it opens: whether the 3D scene is behind it, the window it
/// came from, the tabs it offers and the one it starts on.
/// </summary>
public class StarShowParam
{
    public bool m_IsShowScene = false;
    public UIFlag m_FromUI = UIFlag.ui_none;

    public StarShowTabType FirstShowType = StarShowTabType.Headline;
    public StarShowTabType[] AllTypes = new StarShowTabType[]
    {
        StarShowTabType.Headline,
        StarShowTabType.Agent,
        StarShowTabType.Announce,
        StarShowTabType.Moment,
    };
}
