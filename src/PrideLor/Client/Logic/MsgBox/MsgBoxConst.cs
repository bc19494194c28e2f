namespace PrideLor.Client.Logic.MsgBox
{
    /// <summary>
    /// Tip keys of the function entries; the box shows their tip text.
    /// </summary>
    public static class MsgBoxConst
    {
        public const string Function_LanternVit = "MsgBox_Function_LanternVit";
        public const string Function_MailVipReissue = "MsgBox_Function_MailVipReissue";
    }
}
