/// <summary>
/// Stand-in for the platform's payment: no payment string is kept and nothing is paid.
/// </summary>
public class PPaymentLogic
{
    public static void SetPlatformPaymentStringTencent(string payment)
    {
    }
}
