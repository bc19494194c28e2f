/// <summary>
/// Parameter for opening the activity center.
/// </summary>
public class ActCenWndParam {
    /// <summary>
    /// Which activity type to open on.
    /// </summary>
    public byte m_ActType;
}
