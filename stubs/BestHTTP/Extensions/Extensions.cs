// Stand-in for BestHTTP (not available here): the string readers its header parsers walk a header with.
// Each reader moves pos past what it read and past the one character that stopped it.
using System;

namespace BestHTTP.Extensions
{
	public static class Extensions
	{
		// Skips white space, then reads while block holds.
		public static string Read(this string str, ref int pos, Func<char, bool> block, bool needResult = true)
		{
			if (pos >= str.Length)
			{
				return string.Empty;
			}
			str.SkipWhiteSpace(ref pos);
			int start = pos;
			while (pos < str.Length && block(str[pos]))
			{
				pos++;
			}
			string result = needResult ? str.Substring(start, pos - start) : null;
			pos++;
			return result;
		}

		// Skips white space, then reads up to the given character.
		public static string Read(this string str, ref int pos, char block, bool needResult = true)
		{
			return str.Read(ref pos, (ch) => ch != block, needResult);
		}

		// Reads a quoted text and skips to the next ',' or ';', or reads an unquoted text up to the next ',' or ';'.
		public static string ReadPossibleQuotedText(this string str, ref int pos)
		{
			if (str == null || pos >= str.Length)
			{
				return string.Empty;
			}
			if (str[pos] != '"')
			{
				return str.Read(ref pos, (ch) => ch != ',' && ch != ';');
			}
			str.Read(ref pos, '"', false);
			string result = str.Read(ref pos, '"');
			str.Read(ref pos, (ch) => ch != ',' && ch != ';', false);
			return result;
		}

		public static void SkipWhiteSpace(this string str, ref int pos)
		{
			while (pos < str.Length && char.IsWhiteSpace(str[pos]))
			{
				pos++;
			}
		}

		// Drops white space and control characters and lowers the rest.
		public static string TrimAndLower(this string str)
		{
			if (str == null)
			{
				return null;
			}
			char[] buffer = new char[str.Length];
			int length = 0;
			foreach (char ch in str)
			{
				if (!char.IsWhiteSpace(ch) && !char.IsControl(ch))
				{
					buffer[length++] = char.ToLowerInvariant(ch);
				}
			}
			return new string(buffer, 0, length);
		}

		// The character at pos, or null outside the string.
		public static char? Peek(this string str, int pos)
		{
			if (pos < 0 || pos >= str.Length)
			{
				return null;
			}
			return str[pos];
		}
	}
}
