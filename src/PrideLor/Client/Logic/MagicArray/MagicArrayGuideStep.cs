namespace PrideLor.Client.Logic.MagicArray
{
    /// <summary>
    /// Steps of the magic array guide, in order; the window steps forward and back by one.
    /// </summary>
    public enum MagicArrayGuideStep : byte
    {
        None = 0,
        ClickMBBtn,
        ClickMBindBtn,
        CallOnce,
    }
}
