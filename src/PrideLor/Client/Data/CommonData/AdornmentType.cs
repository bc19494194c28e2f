namespace PrideLor.Client.Data.CommonData
{
    /// <summary>
    /// Third type entry (m_anType[2]) of a badge item; 2 marks an effect badge, the only kind that
    /// can be previewed on a model.
    /// </summary>
    public enum AdornmentType
    {
        EFFECT = 2,
    }
}
