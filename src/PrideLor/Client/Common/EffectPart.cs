namespace PrideLor.Client.Common
{
    /// <summary>
    /// The part of a body an effect is attached to.
    /// </summary>
    public class EffectPart
    {
    }
}
