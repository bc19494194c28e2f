/// <summary>
/// Sex as the room and divorce messages send it: 1 for a man (boy), 2 for a woman (girl).
/// </summary>
public enum GenderType : byte
{
    None = 0,
    Man = 1,
    Boy = 1,
    Woman = 2,
    Girl = 2
}
