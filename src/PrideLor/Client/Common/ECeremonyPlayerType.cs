namespace PrideLor.Client.Common
{
    /// <summary>
    /// A player's part in a dance group ceremony; the applicant hosts it.
    /// </summary>
    public enum ECeremonyPlayerType : byte
    {
        Type_Guest = 0,
        Type_Applicant = 1,
        Type_Rookie = 2,
        Host = Type_Applicant,
        Rookie = Type_Rookie
    }
}
