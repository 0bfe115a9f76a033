/*
 * Turns the content size fitter on only when the grid's cells, stacked one per child, reach the
 * parent's height; this is checked once, at start.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(GridLayoutGroup))]
[RequireComponent(typeof(ContentSizeFitter))]
[RequireComponent(typeof(RectTransform))]
public class ToggleContentSizeFitter : MonoBehaviour
{
	// Start is called before the first frame update
	private void Start()
	{
		// For example, 50-high cells times 4 children gives 200, which is at least a 180-high
		// parent, so the fitter is enabled.
		GetComponent<ContentSizeFitter>().enabled = GetComponent<GridLayoutGroup>().cellSize.y * transform.childCount >= Mathf.Abs(transform.parent.GetComponent<RectTransform>().rect.height);
	}
}
