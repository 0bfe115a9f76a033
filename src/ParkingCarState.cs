/// <summary>
/// Five values in order, Init 0 (the default) through WaitingToLeave 4.
/// </summary>
public enum ParkingCarState
{
    Init,
    Ready,
    Moving,
    Parked,
    WaitingToLeave
}
