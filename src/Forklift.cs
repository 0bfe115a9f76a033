/*
 * Animates a forklift delivery round trip. TryToDrive, which is ignored while a trip is running,
 * tweens the forklift to the route end, swaps the carried box for the placed box and lowers it.
 * After 0.4 seconds the forklift drives back to its start and the boxes swap again. The route end
 * and drop points depend on the storehouse level.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class Forklift : Singleton<Forklift>
{
	public GameObject boxcarriedByForklift;

	public GameObject leftBox;

	public GameObject routeEnd;

	public GameObject routeEndStorehouseLevelLowerThan20;

	public GameObject routeEndStorehouseLevelLowerThan40;

	public GameObject routeEndStorehouseGreaterEqual40;

	private float speed = 0.85f;

	private Vector3 startPosition;

	private Vector3 leftBoxPosition;

	private Vector3 loweredBoxPosition;

	private Vector3 leftBoxOffsetFromRouteEnd;

	private Vector3 lowerOffset = new Vector3(0f, 0.03125f, 0f);

	private bool isDriving;

	private float lowerSpeed = 0.05f;

	private void Start()
	{
		startPosition = base.transform.position;
		leftBoxPosition = leftBox.transform.position;
		loweredBoxPosition = leftBoxPosition - lowerOffset;
		// The offset comes from the scene layout and is captured before
		// UpdateRouteEndAndLeftBoxPosition moves routeEnd, so the drop point follows the route
		// end.
		leftBoxOffsetFromRouteEnd = leftBoxPosition - routeEnd.transform.position;
		UpdateRouteEndAndLeftBoxPosition();
	}

	public void UpdateRouteEndAndLeftBoxPosition()
	{
		// The test uses level + 1, so level 19 gives 20 and already selects the second route end.
		if (Singleton<Storehouse>.Instance.level + 1 < 20)
		{
			routeEnd.transform.position = routeEndStorehouseLevelLowerThan20.transform.position;
		}
		else if (Singleton<Storehouse>.Instance.level + 1 < 40)
		{
			routeEnd.transform.position = routeEndStorehouseLevelLowerThan40.transform.position;
		}
		else
		{
			routeEnd.transform.position = routeEndStorehouseGreaterEqual40.transform.position;
		}
		leftBoxPosition = routeEnd.transform.position + leftBoxOffsetFromRouteEnd;
		loweredBoxPosition = leftBoxPosition - lowerOffset;
	}

	public void TryToDrive()
	{
		if (!isDriving)
		{
			DriveForward();
		}
	}

	private void DriveForward()
	{
		isDriving = true;
		// SetSpeedBased makes speed mean units per second, not a duration in seconds.
		base.transform.DOMove(routeEnd.transform.position, speed).SetSpeedBased(true).SetEase(Ease.OutCubic).OnComplete(ReachedStorehouse);
	}

	private void ReachedStorehouse()
	{
		LeaveBox();
		LowerBox();
	}

	private void LeaveBox()
	{
		boxcarriedByForklift.SetActive(false);
		leftBox.SetActive(true);
	}

	private void LowerBox()
	{
		// The position is reset each trip because the previous lowering left the box lower.
		leftBox.transform.position = leftBoxPosition;
		leftBox.transform.DOMove(loweredBoxPosition, lowerSpeed).SetSpeedBased(true).SetEase(Ease.Linear);
		StartCoroutine(DriveBackward(0.4f));
	}

	private IEnumerator DriveBackward(float delay)
	{
		yield return new WaitForSeconds(delay);
		base.transform.DOMove(startPosition, speed).SetSpeedBased(true).SetEase(Ease.InCubic).OnComplete(HideCarriedBox);
	}

	private void HideCarriedBox()
	{
		// The flag is cleared only here, so a whole round trip blocks new drives.
		isDriving = false;
		leftBox.SetActive(false);
		boxcarriedByForklift.SetActive(true);
	}
}
