/// <summary>
/// Holds one global record of which kind of scene switch is running: BeginSwitch sets it, EndSwitch
/// and CleatSwitch reset it to None, and the two CheckSwitchNow overloads test for any switch or
/// for a given kind.
/// </summary>
public class SceneSwitchData
{
    public enum SwitchType
    {
        None,
        NormalAmusement,
        CatWalkAmusement,
        CatWalkPK,
        CatWalkPhoto,
    }

    private static SwitchType m_SwitchType = SwitchType.None;
    public static void BeginSwitch(SwitchType switchType)
    {
        m_SwitchType = switchType;
    }
    public static void EndSwitch()
    {
        m_SwitchType = SwitchType.None;
    }
    public static bool CheckSwitchNow()
    {
        return (SwitchType.None != m_SwitchType);
    }
    public static bool CheckSwitchNow(SwitchType switchType)
    {
        return (m_SwitchType == switchType);
    }
    public static void CleatSwitch()
    {
        m_SwitchType = SwitchType.None;
    }
}
