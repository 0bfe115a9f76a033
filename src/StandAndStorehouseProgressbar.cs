/*
 * Drives a percentage progress bar with a button that, when pressed, briefly swaps both images to
 * pressed sprites and spawns a smoke effect, then restores the normal sprites after a short delay.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class StandAndStorehouseProgressbar : MonoBehaviour
{
    public Image fillImage;
    public Image buttonImage;
    public TextMeshProUGUI percentText;
    public Sprite fillSpriteNormal;    
    public Sprite fillSpritePressed;
    public Sprite buttonSpriteNormal;
    public Sprite buttonSpritePressed;

    public GameObject animationsContainer;

    public void StartAnimation()
    {
        // The loaded smoke prefab is parented under animationsContainer and removed two seconds
        // later by the Destroy call below.
        GameObject animation = Instantiate(Resources.Load("Animations/Smoke"), animationsContainer.transform) as GameObject;
        float animDuration = 2.0f;
        float animToggle = 0.125f;

        fillImage.sprite = fillSpritePressed;
        buttonImage.sprite = buttonSpritePressed;
        // Pressed sprites stay visible for 0.125 seconds before ChangeSprites calls NormalSprites.
        StartCoroutine(ChangeSprites(animToggle));
        Destroy(animation, animDuration);
    }

    private IEnumerator ChangeSprites(float animToggle)
    {
        yield return new WaitForSeconds(animToggle);
        NormalSprites();
    }

    public void NormalSprites()
    {
        fillImage.sprite = fillSpriteNormal;
        buttonImage.sprite = buttonSpriteNormal;
    }

    public void SetValue(float value, bool showDecimal = false)
    {
        // Value is a percentage, so 45 gives a fillAmount of 0.45.
        fillImage.fillAmount = value / 100;

        if(showDecimal)
        {
            percentText.text = value.ToString("0.0") + "%";
        }
        else
        {
            // Rounds and caps at 100, so 99.6 and 150 both show "100%"; only this branch applies
            // the cap.
            percentText.text = Mathf.Min(100, Mathf.RoundToInt(value)) + "%";
        }
    }
}
