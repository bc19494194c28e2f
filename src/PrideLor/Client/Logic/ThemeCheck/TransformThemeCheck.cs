namespace PrideLor.Client.Logic.ThemeCheck
{
    /// <summary>
    /// Theme checks as the transform screen uses them.
    /// </summary>
    public class TransformThemeCheck : ThemeCheckBase
    {
    }
}
