/*
 * Opens the perks explanation panel through PanelManager, then localizes each content row in the
 * shown callback: each line's number is swapped for a placeholder to form a translation key, and
 * the translated text gets the number back.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using I2.Loc;

public class ExplanationOfPerksPanel : Singleton<ExplanationOfPerksPanel>
{
    public void ShowPanel()
    {
        Singleton<PanelManager>.Instance.ShowPanel(gameObject, string.Empty, Background.MediumToLarge, Panel.ExplanationOfPerks, false, null, OnExplanationOfPerksSpecialOfferTableShown, null, null, null, null, false, false, false, true);
    }

    private void OnExplanationOfPerksSpecialOfferTableShown(GameObject panel)
    {
        StartCoroutine(Singleton<PanelManager>.Instance.SetScrollRect(Panel.ExplanationOfPerks, panel.transform.Find("Mask").GetComponent<ScrollRect>(), false, false));
        foreach (Transform item in panel.transform.Find("Mask/Content"))
        {
            TextMeshProUGUI information = item.Find("Information").GetComponent<TextMeshProUGUI>();
            string[] lines = information.text.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            string text = string.Empty;
            foreach (string line in lines)
            {
                // When no word parses, TryParse leaves number at 0, so any zeros in the line
                // become the placeholder.
                int number = 0;
                foreach (string word in line.Split(new char[] { ' ' }))
                {
                    if (int.TryParse(word, out number))
                    {
                        break;
                    }
                }
                // For example, "Gain 5 gold" gives the key "Gain /1/ gold"; Replace hits every
                // copy of those digits, even inside other numbers.
                string key = line.Replace(number.ToString(), "/1/");
                text = text + "- " + LocalizationManager.GetTextTranslation(key).Replace("/1/", number.ToString()) + "\n";
            }
            // A two-line row gets two extra newlines; rows with four or more lines get none.
            for (int i = lines.Length; i < 4; i++)
            {
                text += "\n";
            }
            information.text = text;
        }
    }
}
