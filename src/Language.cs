/// <summary>
/// Pairs a language code with its display name, both set by the constructor.
/// </summary>
public class Language
{
	public string code;
	public string name;

	public Language(string code, string name)
	{
		this.code = code;
		this.name = name;
	}
}
