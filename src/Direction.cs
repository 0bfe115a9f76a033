/// <summary>
/// Three values: Left 0 (default), Right 1, Bottom 2.
/// </summary>
public enum Direction
{
    Left, Right, Bottom
}
