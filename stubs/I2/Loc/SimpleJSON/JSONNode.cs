// Stand-in for I2 Localization's copy of SimpleJSON (not available here): the node base class of the
// fragment's JSONData, with the object and array nodes that Parse builds. Values are kept as text;
// the As* views read and write them in the invariant culture.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace I2.Loc.SimpleJSON
{
	public class JSONNode
	{
		public virtual JSONNode this[int aIndex]
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public virtual JSONNode this[string aKey]
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public virtual string Value
		{
			get
			{
				return string.Empty;
			}
			set
			{
			}
		}

		public virtual int Count
		{
			get
			{
				return 0;
			}
		}

		public virtual void Add(string aKey, JSONNode aItem)
		{
		}

		public override string ToString()
		{
			return "JSONNode";
		}

		public virtual string ToString(string aPrefix)
		{
			return "JSONNode";
		}

		public virtual void Serialize(BinaryWriter aWriter)
		{
		}

		public virtual int AsInt
		{
			get
			{
				int v;
				return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
			}
			set
			{
				Value = value.ToString(CultureInfo.InvariantCulture);
			}
		}

		/// <summary>
		/// SimpleJSON reads and writes these numbers in the current culture. Here "1.5" gives 1.5,
		/// and 1.5 gives "1.5", whatever the culture.
		/// </summary>
		public virtual float AsFloat
		{
			get
			{
				float v;
				return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0f;
			}
			set
			{
				Value = value.ToString(CultureInfo.InvariantCulture);
			}
		}

		public virtual double AsDouble
		{
			get
			{
				double v;
				return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0.0;
			}
			set
			{
				Value = value.ToString(CultureInfo.InvariantCulture);
			}
		}

		// "true"/"false" in any case; otherwise any non-empty text counts as true.
		public virtual bool AsBool
		{
			get
			{
				bool v;
				return bool.TryParse(Value, out v) ? v : !string.IsNullOrEmpty(Value);
			}
			set
			{
				Value = value ? "true" : "false";
			}
		}

		internal static string Escape(string aText)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in aText ?? string.Empty)
			{
				switch (c)
				{
					case '\\':
						sb.Append("\\\\");
						break;
					case '"':
						sb.Append("\\\"");
						break;
					case '\n':
						sb.Append("\\n");
						break;
					case '\r':
						sb.Append("\\r");
						break;
					case '\t':
						sb.Append("\\t");
						break;
					case '\b':
						sb.Append("\\b");
						break;
					case '\f':
						sb.Append("\\f");
						break;
					default:
						sb.Append(c);
						break;
				}
			}
			return sb.ToString();
		}

		// Objects become JSONClass, arrays JSONArray, and every other value a JSONData holding its text
		// (a string without its quotes, a number or true/false/null as written). Malformed text gives null.
		public static JSONNode Parse(string aJSON)
		{
			// SimpleJSON throws an exception on unmatched brackets or quotes. This one answers
			// null instead, including when a second token follows the value: for "1 2", the value
			// ends at index 1, whitespace takes i to 2, and 2 is not the length 3.
			int i = 0;
			JSONNode node = ParseValue(aJSON ?? string.Empty, ref i);
			SkipWhiteSpace(aJSON ?? string.Empty, ref i);
			return i == (aJSON ?? string.Empty).Length ? node : null;
		}

		private static void SkipWhiteSpace(string s, ref int i)
		{
			while (i < s.Length && char.IsWhiteSpace(s[i]))
			{
				i++;
			}
		}

		private static JSONNode ParseValue(string s, ref int i)
		{
			SkipWhiteSpace(s, ref i);
			if (i >= s.Length)
			{
				return null;
			}
			if (s[i] == '{')
			{
				JSONClass obj = new JSONClass();
				return ParseItems(s, ref i, '}', obj) ? obj : null;
			}
			if (s[i] == '[')
			{
				JSONArray array = new JSONArray();
				return ParseItems(s, ref i, ']', array) ? array : null;
			}
			if (s[i] == '"')
			{
				string text = ParseString(s, ref i);
				return text == null ? null : new JSONData(text);
			}
			int start = i;
			while (i < s.Length && ",:]}".IndexOf(s[i]) < 0 && !char.IsWhiteSpace(s[i]))
			{
				i++;
			}
			return i > start ? new JSONData(s.Substring(start, i - start)) : null;
		}

		// Reads the items of an object ("key":value, ...) or an array (value, ...) up to the closing bracket.
		private static bool ParseItems(string s, ref int i, char close, JSONNode container)
		{
			i++;
			SkipWhiteSpace(s, ref i);
			if (i < s.Length && s[i] == close)
			{
				i++;
				return true;
			}
			while (i < s.Length)
			{
				string key = string.Empty;
				if (close == '}')
				{
					SkipWhiteSpace(s, ref i);
					key = i < s.Length && s[i] == '"' ? ParseString(s, ref i) : null;
					SkipWhiteSpace(s, ref i);
					if (key == null || i >= s.Length || s[i] != ':')
					{
						return false;
					}
					i++;
				}
				JSONNode item = ParseValue(s, ref i);
				if (item == null)
				{
					return false;
				}
				container.Add(key, item);
				SkipWhiteSpace(s, ref i);
				if (i < s.Length && s[i] == ',')
				{
					i++;
					continue;
				}
				if (i < s.Length && s[i] == close)
				{
					i++;
					return true;
				}
				return false;
			}
			return false;
		}

		private static string ParseString(string s, ref int i)
		{
			StringBuilder sb = new StringBuilder();
			i++;
			while (i < s.Length)
			{
				char c = s[i++];
				if (c == '"')
				{
					return sb.ToString();
				}
				if (c != '\\' || i >= s.Length)
				{
					sb.Append(c);
					continue;
				}
				c = s[i++];
				switch (c)
				{
					case 'n':
						sb.Append('\n');
						break;
					case 'r':
						sb.Append('\r');
						break;
					case 't':
						sb.Append('\t');
						break;
					case 'b':
						sb.Append('\b');
						break;
					case 'f':
						sb.Append('\f');
						break;
					case 'u':
						int code;
						if (i + 4 <= s.Length && int.TryParse(s.Substring(i, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
						{
							sb.Append((char)code);
							i += 4;
						}
						break;
					default:
						sb.Append(c);
						break;
				}
			}
			return null;
		}
	}

	public class JSONArray : JSONNode
	{
		private readonly List<JSONNode> m_List = new List<JSONNode>();

		public override JSONNode this[int aIndex]
		{
			get
			{
				return aIndex < 0 || aIndex >= m_List.Count ? null : m_List[aIndex];
			}
			set
			{
				if (aIndex < 0 || aIndex >= m_List.Count)
				{
					m_List.Add(value);
				}
				else
				{
					m_List[aIndex] = value;
				}
			}
		}

		public override int Count
		{
			get
			{
				return m_List.Count;
			}
		}

		public override void Add(string aKey, JSONNode aItem)
		{
			m_List.Add(aItem);
		}

		public override string ToString()
		{
			List<string> items = new List<string>();
			foreach (JSONNode node in m_List)
			{
				items.Add(node.ToString());
			}
			return "[" + string.Join(", ", items) + "]";
		}

		/// <summary>
		/// SimpleJSON indents its output by aPrefix over several lines. Here the prefix is ignored
		/// and the one-line form comes back.
		/// </summary>
		public override string ToString(string aPrefix)
		{
			return ToString();
		}
	}

	public class JSONClass : JSONNode
	{
		private readonly Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();
		private readonly List<string> m_Keys = new List<string>();

		public override JSONNode this[string aKey]
		{
			get
			{
				JSONNode node;
				return m_Dict.TryGetValue(aKey, out node) ? node : null;
			}
			set
			{
				Add(aKey, value);
			}
		}

		public override JSONNode this[int aIndex]
		{
			get
			{
				return aIndex < 0 || aIndex >= m_Keys.Count ? null : m_Dict[m_Keys[aIndex]];
			}
			set
			{
				if (aIndex >= 0 && aIndex < m_Keys.Count)
				{
					m_Dict[m_Keys[aIndex]] = value;
				}
			}
		}

		public override int Count
		{
			get
			{
				return m_Keys.Count;
			}
		}

		// A key given again replaces the value and keeps its place.
		public override void Add(string aKey, JSONNode aItem)
		{
			// SimpleJSON stores an item with a null or empty key under a new GUID key. Here an
			// empty key is stored as itself, and a null key makes ContainsKey throw
			// ArgumentNullException.
			if (!m_Dict.ContainsKey(aKey))
			{
				m_Keys.Add(aKey);
			}
			m_Dict[aKey] = aItem;
		}

		public override string ToString()
		{
			List<string> items = new List<string>();
			foreach (string key in m_Keys)
			{
				items.Add("\"" + Escape(key) + "\":" + m_Dict[key].ToString());
			}
			return "{" + string.Join(", ", items) + "}";
		}

		/// <summary>
		/// As in JSONArray, aPrefix is ignored and the one-line form comes back.
		/// </summary>
		public override string ToString(string aPrefix)
		{
			return ToString();
		}
	}
}
