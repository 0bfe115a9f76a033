/*
 * Base for car-part visuals: subclasses call ChangeSprite, which updates the renderer and then
 * notifies subscribers.
 */
using System;
using UnityEngine;

public abstract class CarPartGraphics : MonoBehaviour
{
    public SpriteRenderer spriteRenderer = null;

    public event Action<Sprite> OnSpriteChanged;

    protected void ChangeSprite(Sprite sprite)
    {
        spriteRenderer.sprite = sprite;
        // Subscribers run after the renderer already shows the new sprite.
        OnSpriteChanged?.Invoke(sprite);
    }
}
