// Stand-in for I2 Localization (not available here): the component that shows its term's translation
// in the Text or TextMeshProUGUI beside it, and shows it again when the language changes.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
	public class Localize : MonoBehaviour
	{
		private static readonly List<Localize> enabled = new List<Localize>();

		public string mTerm = string.Empty;

		public string Term
		{
			get
			{
				return mTerm;
			}
			set
			{
				mTerm = value;
				OnLocalize();
			}
		}

		private void OnEnable()
		{
			if (!enabled.Contains(this))
			{
				enabled.Add(this);
			}
			OnLocalize();
		}

		private void OnDisable()
		{
			enabled.Remove(this);
		}

		public void OnLocalize()
		{
			if (string.IsNullOrEmpty(mTerm))
			{
				return;
			}
			string translation = LocalizationManager.GetTermTranslation(mTerm);
			TextMeshProUGUI tmp = GetComponent<TextMeshProUGUI>();
			if (tmp != null)
			{
				tmp.text = translation;
				return;
			}
			Text text = GetComponent<Text>();
			if (text != null)
			{
				text.text = translation;
			}
		}

		internal static void LocalizeAll()
		{
			foreach (Localize localize in enabled.ToArray())
			{
				localize.OnLocalize();
			}
		}
	}
}
