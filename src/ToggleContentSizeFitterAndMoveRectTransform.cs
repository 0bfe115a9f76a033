/*
 * Waits one frame after start, then totals the children's heights plus the layout spacing once per
 * child and compares that with the parent's height. It then applies the public flag to the
 * ContentSizeFitter and, if the children fall short of the parent, pins this rect's anchors and
 * pivot to its top center.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof(VerticalLayoutGroup))]
[RequireComponent (typeof(ContentSizeFitter))]
[RequireComponent (typeof(RectTransform))]
public class ToggleContentSizeFitterAndMoveRectTransform : MonoBehaviour
{
    public bool contentSizeFitterEnabled;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine (ToggleAndMove ());
    }

    IEnumerator ToggleAndMove()
    {
        // Waiting one frame lets layout assign child sizes before measuring.
        yield return 0;

        bool pageFull = IsPageFull ();

        GetComponent<ContentSizeFitter> ().enabled = contentSizeFitterEnabled;
        if (!pageFull)
            MoveRectTransformToTop (GetComponent<RectTransform> ());
    }

    bool IsPageFull(){

        float spacing = (GetComponent<VerticalLayoutGroup> () as HorizontalOrVerticalLayoutGroup).spacing;
        float y = 0;
        foreach (Transform t in transform) {
            y += t.GetComponent<RectTransform> ().sizeDelta.y;
            // Spacing is added after every child, including the last.
            y += spacing;
        }
        // For example, two 100-tall children with spacing 10 total 220, so a 200-tall parent
        // counts as full.
        if (transform.parent.GetComponent<RectTransform> ().rect.height <= y)
            return true;
        else
            return false;
    }

    void MoveRectTransformToTop(RectTransform rectTransform){
        // Top-center anchors and pivot keep the content hanging from the parent's top edge.
        rectTransform.anchorMin = new Vector2(0.5f, 1);
        rectTransform.anchorMax = new Vector2(0.5f, 1);
        rectTransform.pivot = new Vector2(0.5f, 1);
    }
}
