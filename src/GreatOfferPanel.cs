/*
 * Opens the offer panel through the panel manager and, in the setup callback, fills its labels.
 * The old price is the sum of the crystal and box prices, parsed from their display text. A
 * completed purchase is passed to the offer's Buy, and the panel then closes one frame later.
 */
using System.Collections;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;

public class GreatOfferPanel : MonoBehaviour
{
    private const string EditorPrice = "10,00 zł";

    public void ShowPanel()
    {
        Singleton<PanelManager>.Instance.ShowPanel(base.gameObject, "Super oferta", Background.MediumWithLines, Panel.GreatOffer, true, Direction.Left, delegate(GameObject t)
        {
            GreatOfferPanelUI component = t.GetComponent<GreatOfferPanelUI>();
            // For example, labels reading "4,99" and "5,01" parse to 4.99 and 5.01, giving 10.
            component.oldPrice.text = DisplayedAmount.Get(GetPrice(component.priceCrystals.text) + GetPrice(component.priceBoxes.text));
            // Shows 9 boxes when the raw-material state equals its default, otherwise 8.
            int amountOfBoxes = 9 - ((Singleton<RawMaterials>.Instance.GetState() == default(RawMaterialBoxes)) ? 0 : 1);
            component.amountOfBoxes.text = amountOfBoxes.ToString();
            component.buy.onPurchaseComplete.AddListener(delegate(Product product)
            {
                Singleton<GreatOffer>.Instance.Buy(product);
                StartCoroutine(Close());
            });
        }, null, null, null, null, false, false, false, true);
    }

    private float GetPrice(string textToConvert)
    {
        string text = textToConvert;
        // In the Windows editor the label text is ignored and the fixed editor price is parsed
        // instead.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            text = EditorPrice;
        }
        text = text.Trim();
        for (int i = 0; i < text.Length; i++)
        {
            if (!IsCharPartOfPrice(text[i]))
            {
                text = text.Remove(i, 1);
                // Stepping back rechecks the character that slid into the removed slot, so "4.99
                // USD" becomes "4.99".
                i--;
            }
        }
        return float.Parse(text.Replace(",", "."), CultureInfo.InvariantCulture);
    }

    private bool IsCharPartOfPrice(char textToConvert)
    {
        return char.IsDigit(textToConvert) || char.IsPunctuation(textToConvert);
    }

    private IEnumerator Close()
    {
        // Waiting one frame runs the close after the purchase callback returns rather than inside
        // it.
        yield return null;
        Singleton<PanelManager>.Instance.TryToClosePanel(Panel.GreatOffer);
        yield break;
    }
}
