/// <summary>
/// Holds one process-wide UIFont, which is null until some code assigns it.
/// </summary>
public class GlobalValue
{
    public static UIFont s_UIFont = null;
}
