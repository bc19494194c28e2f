/// <summary>
/// What a window gets when it is shown: the extra data the caller passed to UIMgr (a parameter
/// object such as RewardWndParam, a boxed flag or value, or null).
/// </summary>
public class WndData
{
    private object m_ExData;

    public WndData()
    {
    }

    public WndData(object exData)
    {
        m_ExData = exData;
    }

    public object ExData
    {
        get { return m_ExData; }
        set { m_ExData = value; }
    }
}
