/// <summary>
/// Stand-in for the platform's voice chat: no voice service, nothing is played.
/// </summary>
public class PSpeechLogic
{
    public static void VoiceLogin(string roleId)
    {
    }

    public static void PlaySpeech(string url)
    {
    }
}
