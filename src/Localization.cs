/// <summary>
/// Holds one string constant, LackOfNickName, for use by other code.
/// </summary>
public static class Localization
{
	public const string LackOfNickName = "";
}
