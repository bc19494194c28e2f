/// <summary>
/// 表演时间
/// </summary>
public class AuditionShowTime
{
    /// <summary>
    /// Both are 1-based round numbers. Round n begins at the first beat plus n−1 round times in
    /// AuditionMatch.
    /// </summary>
    public int BeginTime; //开始于，从1开始
    public int EndTime; //结束于，从1开始
}
