namespace PrideLor.Client.Common
{
    /// <summary>
    /// The seven colours of a cloth effect suit's handbook progress, 1 to 7 on the wire.
    /// </summary>
    public enum ClothEffectSevenColorType : byte
    {
        None = 0,
        Red = 1,
        Orange,
        Yellow,
        Green,
        Cyan,
        Blue,
        Purple,
    }
}
