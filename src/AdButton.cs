/*
 * Makes the button clickable only while an ad is available, rechecking at start and on each
 * availability event, and disables it when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class AdButton : MonoBehaviour
{
	private Button _button;

	private void UpdateButton()
	{
		_button.interactable = Singleton<Ads>.Instance.IsAdAvailable();
	}

	private void Start()
	{
		_button = GetComponent<Button>();
		_button.onClick.AddListener(OnClick);
		UpdateButton();
		EventManager.AddListener("adAvailabilityChanged", UpdateButton);
	}

	private void OnClick()
	{
		// Stays disabled until the next availability event re-enables it.
		_button.interactable = false;
	}

	private void OnDestroy()
	{
		EventManager.RemoveListener("adAvailabilityChanged", UpdateButton);
	}
}
