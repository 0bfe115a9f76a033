// Stand-in for TextMesh Pro: text, colour and font-size holders.
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public enum TextAlignmentOptions
	{
		TopLeft = 257,
		Center = 514,
		BottomLeft = 1025
	}

	public abstract class TMP_Asset : ScriptableObject
	{
	}

	public class TMP_FontAsset : TMP_Asset
	{
	}

	public abstract class TMP_Text : MaskableGraphic
	{
		[SerializeField] private string m_text = "";

		public TMP_FontAsset font;

		public float fontSize = 36f;

		public bool enableAutoSizing;

		public bool enableWordWrapping = true;

		public TextAlignmentOptions alignment = TextAlignmentOptions.TopLeft;

		public virtual string text
		{
			get { return m_text; }
			set { m_text = value ?? ""; }
		}

		public void SetText(string text)
		{
			this.text = text;
		}

		// The links of the text, <link="id">…</link>, in their order.
		public TMP_TextInfo textInfo => new TMP_TextInfo { linkInfo = Regex.Matches(m_text, "<link=\"([^\"]*)\">").Select(m => new TMP_LinkInfo { id = m.Groups[1].Value }).ToArray() };
	}

	public class TMP_TextInfo
	{
		public TMP_LinkInfo[] linkInfo;
	}

	public struct TMP_LinkInfo
	{
		internal string id;

		public string GetLinkID()
		{
			return id;
		}
	}

	public static class TMP_TextUtilities
	{
		// There is no text layout here: a tap on a text hits its first link.
		public static int FindIntersectingLink(TMP_Text text, Vector3 position, Camera camera)
		{
			return text.textInfo.linkInfo.Length > 0 ? 0 : -1;
		}
	}

	public class TextMeshProUGUI : TMP_Text
	{
	}

	public class TextMeshPro : TMP_Text
	{
	}
}
