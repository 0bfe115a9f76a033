/*
 * Multiplies the attached RectTransform's width by a CameraSettings factor one frame after Start,
 * keeping its height.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class ChangeRectTransformSize : MonoBehaviour
{
    private void Start()
    {
        StartCoroutine(TryToChangeWidth());
    }

    IEnumerator TryToChangeWidth()
    {
        yield return null;

        var stretch = GetComponent<RectTransform>();
        // For example, a width of 100 and a factor of 1.5 give 150.
        float widthX = stretch.sizeDelta.x * CameraSettings.GetAspectAbsoluteRange();
        stretch.sizeDelta = new Vector2(widthX, stretch.sizeDelta.y);
    }
}
