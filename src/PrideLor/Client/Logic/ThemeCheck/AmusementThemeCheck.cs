using static PrideLor.Client.Data.StaticData;

namespace PrideLor.Client.Logic.ThemeCheck
{
    /// <summary>
    /// Theme checks as the amusement scene list uses them: a theme scene is an amusement scene that
    /// a cloth effect transform (a theme suit) is linked to.
    /// </summary>
    public class AmusementThemeCheck : ThemeCheckBase
    {
        public bool IsThemeScene(int sceneID)
        {
            return TransfomrInfoMgr.GetClothEffectTransformIDByAmusementID(sceneID) != 0;
        }
    }
}
