/*
 * Builds underlined TextMeshPro link tags. On a tap, it opens the URL stored as the ID of the link
 * under the pointer.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Opens the link of a TextMeshPro text that was tapped.
/// </summary>
public class OpenHyperlinks : MonoBehaviour, IPointerClickHandler
{
	public static string termsAndConditionsUrl = "https://factory.example/terms-and-conditions";
	public static string privacyPolicyUrl = "https://factory.example/privacy-policy";

	public static string GetLink(string url, string text)
	{
		// The URL becomes the link ID that OnPointerClick reads back.
		return "<link=\"" + url + "\"><u>" + text + "</u></link>";
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		TMP_Text text = GetComponent<TMP_Text>();
		int linkIndex = TMP_TextUtilities.FindIntersectingLink(text, eventData.position, null);
		// -1 means the tap missed every link, so nothing opens.
		if (linkIndex != -1)
			Application.OpenURL(text.textInfo.linkInfo[linkIndex].GetLinkID());
	}
}
