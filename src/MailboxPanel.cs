/*
 * Shows the mailbox panel through PanelManager and fills it with one row per saved message, in the
 * order Mailbox stores them, so the newest message comes first. The first fill and each later
 * refresh both build the rows by cloning a hidden template row.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MailboxPanel : Singleton<MailboxPanel>
{
	public void Show(bool animation)
	{
		Singleton<PanelManager>.Instance.ShowPanel(gameObject, "Poczta", Background.Large, Panel.Mailbox, animation, Direction.Right, InformationInPanel, null, RefreshInformationInPanel, null, null, false, false, false, animation);
	}

	private void InformationInPanel(GameObject panel)
	{
		StartCoroutine(Singleton<PanelManager>.Instance.SetScrollRect(Panel.Mailbox, panel.transform.Find("Mask").GetComponent<ScrollRect>(), true, true));
		ShowMessages(panel);
	}

	private void RefreshInformationInPanel(GameObject panel)
	{
		// Only active rows are destroyed, so the inactive template survives and can be cloned
		// again by ShowMessages.
		foreach (Transform message in panel.transform.Find("Mask/Content"))
		{
			if (message.gameObject.activeSelf)
				Destroy(message.gameObject);
		}
		ShowMessages(panel);
	}

	/// <summary>
	/// The inactive "Message" container is the template of each message.
	/// </summary>
	private void ShowMessages(GameObject panel)
	{
		GameObject template = panel.transform.Find("Mask/Content/Message").gameObject;
		// Hidden so that the template itself never appears as a message row.
		template.SetActive(false);

		var messages = Singleton<Player>.Instance.mailboxData.messages;
		foreach (string message in messages)
		{
			GameObject container = Instantiate(template, template.transform.parent);
			container.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = message;
			container.SetActive(true);
		}
		// The empty-state label is visible only when the list has no messages.
		panel.transform.Find("No messages").gameObject.SetActive(messages.Count == 0);
	}
}
