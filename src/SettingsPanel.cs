using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SettingsPanel : Singleton<SettingsPanel>
{
	private Button reportProblemButton;
	private Button saveButton;
	private Button loadButton;

	/// <summary>
	/// Button event.
	/// </summary>
	public void ShowPanel(bool animation)
	{
		Singleton<PanelManager>.Instance.ShowPanel(gameObject, "Opcje", Background.Large, Panel.Settings, animation, Direction.Right, InformationInPanel, panel =>
		{
			Singleton<PanelManager>.Instance.TryToClosePanel(Panel.Settings);
			ShowPanel(false);
		}, null, null, null, false, false, false, animation);
	}

	private void InformationInPanel(GameObject panel)
	{
		Settings settings = Singleton<Settings>.Instance;

		List<KeyValuePair<SystemLanguage, Language>> languages = settings.languages.ToList();
		foreach (Transform languageContainer in panel.transform.Find("Languages"))
		{
			KeyValuePair<SystemLanguage, Language> language = languages[languageContainer.GetSiblingIndex()];
			languageContainer.Find("Flag").GetComponent<Image>().sprite = Singleton<Flags>.Instance.GetCountryFlag(language.Value.code);
			languageContainer.Find("Name").GetComponent<TextMeshProUGUI>().text = language.Value.name;
			languageContainer.Find("Selected").gameObject.SetActive(language.Key == settings.selectedLanguage);
			languageContainer.GetComponent<Button>().onClick.AddListener(() =>
			{
				settings.SetSelectedLanguage(language.Key);
				Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.Settings);
			});
		}

		Toggle music = panel.transform.Find("Music").GetComponent<Toggle>();
		music.isOn = settings.data.isMusicOn;
		music.onValueChanged.AddListener(isOn =>
		{
			if (isOn != settings.data.isMusicOn)
				settings.ToggleMusic();
		});

		Toggle sound = panel.transform.Find("Sound").GetComponent<Toggle>();
		sound.isOn = settings.data.isSoundOn;
		sound.onValueChanged.AddListener(isOn =>
		{
			if (isOn != settings.data.isSoundOn)
				settings.ToggleSound();
		});

		reportProblemButton = panel.transform.Find("Report problem").GetComponent<Button>();
		reportProblemButton.onClick.AddListener(Singleton<ReportProblem>.Instance.ShowPanel);

		saveButton = panel.transform.Find("Save game").GetComponent<Button>();
		saveButton.onClick.AddListener(SaveGameCloud.Save);

		loadButton = panel.transform.Find("Load game").GetComponent<Button>();
		loadButton.onClick.AddListener(ShowLoadQuestion);

		panel.transform.Find("Redeem code").GetComponent<Button>().onClick.AddListener(Singleton<RedeemCode>.Instance.ShowPanel);

		if (!Singleton<NoInternetConnection>.Instance.isOnline)
			TryToDisableReportProblemLoadAndSaveButtons();
	}

	private void ShowLoadQuestion()
	{
		Singleton<PanelManager>.Instance.ShowPanel(gameObject, string.Empty, Background.Small, Panel.LoadSaveFromCloudQuestion, false, null, panel =>
		{
			panel.transform.Find("Yes").GetComponent<Button>().onClick.AddListener(() =>
			{
				Singleton<PanelManager>.Instance.TryToClosePanel(Panel.LoadSaveFromCloudQuestion);
				if (Singleton<SaveGameCloud>.Instance.saveGameIsAvailable)
					Singleton<SaveGameCloud>.Instance.Load();
				else
					OnLoadError();
			});
			panel.transform.Find("No").GetComponent<Button>().onClick.AddListener(() => Singleton<PanelManager>.Instance.TryToClosePanel(Panel.LoadSaveFromCloudQuestion));
		}, null, null, null, null, false, false, false, true);
	}

	/// <summary>
	/// Reporting a problem and the cloud need the Internet.
	/// </summary>
	public void TryToDisableReportProblemLoadAndSaveButtons()
	{
		if (!Singleton<PanelManager>.Instance.IsPanelVisible(Panel.Settings))
			return;

		reportProblemButton.interactable = false;
		saveButton.interactable = false;
		loadButton.interactable = false;
	}

	public void OnSaveSucces()
	{
		ShowCloudInformation("Gra została zapisana.");
	}

	public void OnSaveError()
	{
		ShowCloudInformation("Nie udało się zapisać gry.");
	}

	public void OnLoadError()
	{
		ShowCloudInformation("Nie udało się wczytać gry.");
	}

	private void ShowCloudInformation(string term)
	{
		Singleton<PanelManager>.Instance.ShowPanel(gameObject, string.Empty, Background.Small, Panel.SaveGameCloudInformation, false, null, panel =>
		{
			panel.transform.Find("Information").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation(term);
			panel.transform.Find("OK button").GetComponent<Button>().onClick.AddListener(() => Singleton<PanelManager>.Instance.TryToClosePanel(Panel.SaveGameCloudInformation));
		}, null, null, null, null, false, false, false, true);
	}
}
