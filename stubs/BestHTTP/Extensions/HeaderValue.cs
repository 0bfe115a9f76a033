// Stand-in for BestHTTP (not available here): one item of a header value, "key[=value][; option...]",
// as HeaderParser reads a comma-separated header.
using System.Collections.Generic;

namespace BestHTTP.Extensions
{
	public sealed class HeaderValue
	{
		public HeaderValue()
		{
		}

		public HeaderValue(string key)
		{
			Key = key;
		}

		public string Key { get; set; }

		public string Value { get; set; }

		public List<HeaderValue> Options { get; set; }

		public bool HasValue
		{
			get
			{
				return !string.IsNullOrEmpty(Value);
			}
		}

		// Reads one item from pos and leaves pos after the ',' that ends it.
		public void Parse(string headerStr, ref int pos)
		{
			Parse(headerStr, ref pos, true);
		}

		public bool TryGetOption(string key, out HeaderValue option)
		{
			option = null;
			if (Options == null)
			{
				return false;
			}
			foreach (HeaderValue candidate in Options)
			{
				if (string.CompareOrdinal(candidate.Key, key) == 0)
				{
					option = candidate;
					return true;
				}
			}
			return false;
		}

		// An option reads only its own key=value; the item it belongs to reads the options after it.
		private void Parse(string headerStr, ref int pos, bool readOptions)
		{
			Key = headerStr.Read(ref pos, (ch) => ch != ';' && ch != '=' && ch != ',');
			char? stop = headerStr.Peek(pos - 1);
			while (stop == '=' || (readOptions && stop == ';'))
			{
				if (stop == '=')
				{
					Value = headerStr.ReadPossibleQuotedText(ref pos);
				}
				else
				{
					HeaderValue option = new HeaderValue();
					option.Parse(headerStr, ref pos, false);
					if (Options == null)
					{
						Options = new List<HeaderValue>();
					}
					Options.Add(option);
				}
				if (!readOptions)
				{
					return;
				}
				stop = headerStr.Peek(pos - 1);
			}
		}

		public override string ToString()
		{
			return HasValue ? Key + "=" + Value : Key;
		}
	}
}
