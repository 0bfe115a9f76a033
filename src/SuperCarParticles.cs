/*
 * Keeps this object's local scale and position matched to the car part's sprite size, recomputing
 * after every sprite change and once at start.
 */
using UnityEngine;

public class SuperCarParticles : MonoBehaviour
{
	private const float ScaleFactor = 0.0006f;

	[SerializeField]
	private CarPartGraphics carPartGraphics;

	private UnityEngine.Vector3 scale = UnityEngine.Vector3.one;

	private UnityEngine.Vector3 position = UnityEngine.Vector3.zero;

	private void Start()
	{
		this.carPartGraphics.OnSpriteChanged += this.RefreshScale;
		this.RefreshScale(this.carPartGraphics.spriteRenderer.sprite);
	}

	private void RefreshScale(UnityEngine.Sprite sprite)
	{
		// Example: a 500-pixel-wide sprite gives x scale and x offset 0.3, and y is minus the
		// height-based z.
		this.scale.x = (this.position.x = sprite.rect.size.x * ScaleFactor);
		this.scale.z = sprite.rect.size.y * ScaleFactor;
		this.position.y = -this.scale.z;
		base.transform.localScale = this.scale;
		base.transform.localPosition = this.position;
	}
}
