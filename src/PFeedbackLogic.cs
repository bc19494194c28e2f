/// <summary>
/// Stand-in for the platform's feedback page: there is none.
/// </summary>
public class PFeedbackLogic
{
    public static void ShowFeedback(string accountId, string serverId)
    {
    }

    public static void SendFeedBackInfo()
    {
    }
}
