// Stand-in for TextMesh Pro: text, colour and font-size holders.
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
	}

	public class TextMeshProUGUI : TMP_Text
	{
	}

	public class TextMeshPro : TMP_Text
	{
	}
}
