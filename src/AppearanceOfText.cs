/*
 * Loads three italic Exo font resources when the component starts, then restyles given UI Text and
 * TextMeshPro labels with orange color, a taller rect and bold fonts. The font fields stay null
 * until Start runs. DisableAutoSize is a coroutine that freezes a label's auto-sized font, shrinks
 * it slightly and pins it bottom-left.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class AppearanceOfText : Singleton<AppearanceOfText>
{
    [HideInInspector]
    public Font exoBoldFont;
    [HideInInspector]
    public TMP_FontAsset exoBoldFontAsset;
    [HideInInspector]
    public TMP_FontAsset exoRegularFontAsset;

    void Start()
    {
        exoBoldFont = Resources.Load("Fonts/Exo-Bold-Italic") as Font;
        exoBoldFontAsset = Resources.Load("Fonts/Exo-Bold-Italic SDF") as TMP_FontAsset;
        exoRegularFontAsset = Resources.Load("Fonts/Exo-Regular-Italic SDF") as TMP_FontAsset;
    }

    public void Color(List<Text> desc_textObj)
    {
        foreach (var t in desc_textObj)
        {
            t.color = SharedData.ORANGE;
            // Each Text needs a Shadow component, or this throws.
            t.GetComponent<Shadow>().enabled = true;
        }
    }

    public void ResizeAndColor(List<Text> desc_textObj, List<TextMeshProUGUI> desc_textObj_textMeshPro)
    {
        float increaseOnHeightRectTransform = 7.5f;

        foreach (var t in desc_textObj)
        {
            t.color = SharedData.ORANGE;
            // The height grows on every call, so two calls add 15 units.
            t.GetComponent<RectTransform>().sizeDelta += new Vector2(0, increaseOnHeightRectTransform);
            t.GetComponent<Shadow>().enabled = true;
            t.font = exoBoldFont;
        }

        foreach (var t in desc_textObj_textMeshPro)
        {
            t.color = SharedData.ORANGE;
            t.GetComponent<RectTransform>().sizeDelta += new Vector2(0, increaseOnHeightRectTransform);
            t.font = exoBoldFontAsset;
        }
    }

    public IEnumerator DisableAutoSize(TextMeshProUGUI textInfo)
    {
        // Waits one frame so auto-sizing has set fontSize before it is read.
        yield return null;
        textInfo.enableAutoSizing = false;
        float fontSize = textInfo.fontSize;
        // For example, 23.7 truncates to 23, then becomes 21.
        textInfo.fontSize = (int) System.Math.Truncate(fontSize) - 2;
        textInfo.enableWordWrapping = false;
        textInfo.alignment = TextAlignmentOptions.BottomLeft;
    }
}
