using DG.Tweening;
using UnityEngine;

public static class CurvedPathAnimation
{
	/// <summary>
	/// Moves the target to the destination along an arc; curveStrength is how far the arc bends aside, as a part of the distance.
	/// </summary>
	public static Tween Animate(Transform target, Transform destination, float duration, TweenCallback onComplete, float curveStrength, Ease ease)
	{
		Vector3 start = target.position;
		return DOTween.To(() => 0f, progress =>
		{
			Vector3 end = destination.position;
			Vector3 direction = end - start;
			Vector3 control = (start + end) / 2f + new Vector3(-direction.y, direction.x, 0f) * curveStrength;
			target.position = Vector3.Lerp(Vector3.Lerp(start, control, progress), Vector3.Lerp(control, end, progress), progress);
		}, 1f, duration).SetTarget(target).SetEase(ease).OnComplete(onComplete);
	}
}
