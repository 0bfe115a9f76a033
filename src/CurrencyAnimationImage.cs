/*
 * A pooled UI element that changes the sprite on its required Image component, finding and caching
 * that Image the first time it is needed.
 */
using System;
using Dreamteck.Splines;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

[RequireComponent(typeof(Image))]
public class CurrencyAnimationImage : PooledObject
{
    private Image currencyImage;

    public Image CurrencyImage
    {
        get
        {
            // The Image is looked up on first access rather than up front, so SetSprite works
            // whenever it is called.
            if (currencyImage == null)
            {
                currencyImage = GetComponent<Image>();
            }
            return currencyImage;
        }

        private set { currencyImage = value; }
    }

    public void SetSprite(Sprite sprite)
    {
        CurrencyImage.sprite = sprite;
    }
    
    public override void ResetObject()
    {
        base.ResetObject();
    }
}
