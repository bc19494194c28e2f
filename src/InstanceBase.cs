/// <summary>
/// One lazily made instance per derived type, reached through Instance.
/// </summary>
public class InstanceBase<T> where T : class, new()
{
    private static T m_Instance;

    public static T Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new T();
            }
            return m_Instance;
        }
    }
}
