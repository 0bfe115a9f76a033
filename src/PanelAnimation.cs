/*
 * Slides two UI panels together into place, then runs an optional callback. Both jump to an offset
 * on one axis and move in lockstep back to zero on it, one lerp step per frame. Destroying the
 * side panel mid-slide stops it without the callback.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PanelAnimation : Singleton<PanelAnimation>
{
    public IEnumerator Animation(GameObject mainPanel, GameObject sidePanel, Direction? direction, UnityEngine.Events.UnityAction OnSideBtnClicked = null)
    {
        var rectMain = mainPanel.GetComponent<RectTransform>();
        var rectSide = sidePanel.GetComponent<RectTransform>();
        // Null or any other non-horizontal direction slides upward from below.
        var isHorizontal = direction == Direction.Left || direction == Direction.Right;
        var distance = this.distance;
        if (!isHorizontal)
        {
            distance = distance / 2;
        }

        if (isHorizontal)
        {
            rectSide.anchoredPosition = rectMain.anchoredPosition = new Vector2((direction == Direction.Left ? -1 : 1) * distance, rectSide.anchoredPosition.y);
        }
        else
        {
            rectSide.anchoredPosition = rectMain.anchoredPosition = new Vector2(rectSide.anchoredPosition.x, -distance);
        }
        
        var startPos = rectSide.anchoredPosition;
        // Either way the moving axis ends at 0: Left starts at x=-1200, vertical at y=-600.
        var endPos = rectSide.anchoredPosition + (isHorizontal ? new Vector2((direction == Direction.Left ? 1 : -1) * distance, 0) : new Vector2(0, distance));
        
        var time = 0f;
        while (time <= 1)
        {
            if (WasPanelClosed(rectSide))
            {
                yield break;
            }
            rectSide.anchoredPosition = rectMain.anchoredPosition = Vector2.Lerp(startPos, endPos, time);
            yield return null;
            // At speed 2.3 the slide lasts about 0.43 s.
            time += Time.deltaTime * speed;
        }

        if (!WasPanelClosed(rectSide))
        {
            // Time passes 1 before the loop exits, so this snaps exactly to the end.
            rectSide.anchoredPosition = rectMain.anchoredPosition = endPos;
        }
        OnSideBtnClicked?.Invoke();
    }

    public float distance = 1200;
    public float speed = 2.3f;

    private bool WasPanelClosed(RectTransform rectMain)
    {
        // Unity's == also treats a destroyed object as null.
        return rectMain == null;
    }
}
