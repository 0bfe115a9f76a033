/// <summary>
/// Three values: Right 0 (default), Up 1, Down 2.
/// </summary>
public enum ParkingCarRotateDirection
{
    Right, Up, Down
}
