using System.Collections.Generic;

// The string helpers ApiManager's raw-data requests call: a text encrypted as the save game's cipher does it,
// and a list of text pieces joined back into one.
public static class StringExtensions
{
	public static string Encrypt(this string text)
	{
		return XORCipher.Encrypt(text);
	}

	public static string LinkedListToString(this LinkedList<string> list)
	{
		return list == null ? string.Empty : string.Concat(list);
	}
}
