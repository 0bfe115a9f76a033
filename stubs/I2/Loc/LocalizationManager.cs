// Stand-in for I2 Localization (not available here). Translations come from the plain CSV
// src/Resources/I2Languages.csv, read with the fragment's own LocalizationReader: a header row
// "Key,<language>,<language>...", then one row per term with its translation in each language.
// A term with no translation in the current language comes back as itself.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		// Where I2 keeps the chosen language.
		private const string LanguagePrefsKey = "I2 Language";
		private const string DefaultLanguage = "English";

		private static List<string> languages;
		private static Dictionary<string, string[]> terms;
		private static string currentLanguage;

		// The chosen language: the one saved in PlayerPrefs, else English, else the CSV's first.
		// Setting a language the CSV lacks changes nothing; a new one is saved and shown at once.
		public static string CurrentLanguage
		{
			get
			{
				if (currentLanguage == null)
				{
					Load();
					string saved = PlayerPrefs.GetString(LanguagePrefsKey, string.Empty);
					if (languages.Contains(saved))
					{
						currentLanguage = saved;
					}
					else if (languages.Contains(DefaultLanguage) || languages.Count == 0)
					{
						currentLanguage = DefaultLanguage;
					}
					else
					{
						currentLanguage = languages[0];
					}
				}
				return currentLanguage;
			}
			set
			{
				Load();
				if (value == null || !languages.Contains(value) || value == currentLanguage)
				{
					return;
				}
				currentLanguage = value;
				PlayerPrefs.SetString(LanguagePrefsKey, value);
				Localize.LocalizeAll();
			}
		}

		// No editor here: the game is always playing.
		public static bool IsPlaying()
		{
			return true;
		}

		// The game's keys are its Polish texts, so a text is looked up as a term.
		public static string GetTextTranslation(string text)
		{
			return GetTermTranslation(text);
		}

		public static string GetTermTranslation(string Term)
		{
			if (string.IsNullOrEmpty(Term))
			{
				return Term;
			}
			string[] row;
			int column = ColumnOf(CurrentLanguage);
			if (column < 0 || !terms.TryGetValue(Term, out row) || column >= row.Length || string.IsNullOrEmpty(row[column]))
			{
				return Term;
			}
			return row[column];
		}

		// The term whose key or any translation is the text; the text itself when there is none.
		public static string GetTerm(string text)
		{
			Load();
			if (string.IsNullOrEmpty(text) || terms.ContainsKey(text))
			{
				return text;
			}
			foreach (KeyValuePair<string, string[]> term in terms)
			{
				for (int i = 1; i < term.Value.Length; i++)
				{
					if (term.Value[i] == text)
					{
						return term.Key;
					}
				}
			}
			return text;
		}

		private static int ColumnOf(string language)
		{
			int index = languages.IndexOf(language);
			return index < 0 ? -1 : index + 1;
		}

		private static void Load()
		{
			if (terms != null)
			{
				return;
			}
			languages = new List<string>();
			terms = new Dictionary<string, string[]>(StringComparer.Ordinal);
			TextAsset asset = Resources.Load<TextAsset>("I2Languages");
			if (asset == null)
			{
				Debug.LogWarning("I2 Localization: Resources/I2Languages not found; every term comes back as itself.");
				return;
			}
			// The reader ends rows at '\n' only.
			string text = asset.text.Replace("\r\n", "\n").Replace("\r", "\n");
			List<string[]> rows = LocalizationReader.ReadCSV(text);
			if (rows.Count == 0)
			{
				return;
			}
			for (int i = 1; i < rows[0].Length; i++)
			{
				languages.Add(rows[0][i].Trim());
			}
			for (int r = 1; r < rows.Count; r++)
			{
				if (rows[r].Length > 0 && !string.IsNullOrEmpty(rows[r][0]))
				{
					terms[rows[r][0]] = rows[r];
				}
			}
		}
	}
}
