/*
 * Holds one subassembly at the end of the production line, releases it once parking has room and
 * no upgrade runs, then lets the last stand pass on its next subassembly.
 */
using System.Collections;
using UnityEngine;

public class QualityControlStand : Singleton<QualityControlStand>
{
	private Subassembly subassembly;

	public bool CarCantDriveAway()
	{
		return Singleton<Parking>.Instance.upgradingInProgress || !Singleton<Parking>.Instance.HasFreeParkingSpots();
	}

	private float waitTime = 1f;

	public IEnumerator FinishWork()
	{
		if (subassembly != null)
		{
			// Polls every waitTime seconds until a parking spot is free.
			while (CarCantDriveAway())
			{
				yield return new WaitForSeconds(waitTime);
			}
			subassembly.MoveToNextWaypoint(false);
			// Clearing first makes IsEmpty true before the last stand is asked to move.
			subassembly = null;
		}
		Stand lastStand = Singleton<ProductionController>.Instance.stands[Singleton<ProductionController>.Instance.stands.Count - 1];
		if (lastStand.SubassemblyCanBeMoved())
		{
			lastStand.ContinueWorkOfProductionLine();
		}
	}

	public bool IsEmpty()
	{
		return subassembly == null;
	}

	public void StartWork(Subassembly subassembly)
	{
		this.subassembly = subassembly;
		StartCoroutine(FinishWork());
	}
}
