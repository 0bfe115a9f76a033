/// <summary>
/// Three values, CanBeDeveloped as 0 and default through Developed as 2.
/// </summary>
public enum CarStatus
{
    CanBeDeveloped, DevelopmentInProgress, Developed
}
