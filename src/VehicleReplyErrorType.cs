/// <summary>
/// The error type of a carpool reply; Vehicle_None is success, any other value picks the tip
/// "Vehicle_ReplyCarpoolRes_" + value.
/// </summary>
public enum VehicleReplyErrorType : ushort
{
    Vehicle_None = 0,
}
