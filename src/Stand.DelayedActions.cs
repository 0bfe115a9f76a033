/*
 * Coroutines that wait and then pick stand work back up: building or upgrading, the production
 * line, or tutorial prompts after production finishes, with an extra parking step for the final
 * stand.
 */
using System.Collections;
using UnityEngine;

public partial class Stand : MonoBehaviour
{
	public IEnumerator ResumeBuilding(float time = 0.25f)
	{
		yield return new WaitForSeconds(time);
		// Building takes precedence over upgrading; with neither flag set, the wait ends doing
		// nothing.
		if (buildingInProgress)
		{
			ContinueBuilding();
		}
		else if (upgradingInProgress)
		{
			ContinueUpgrading();
		}
	}

	public IEnumerator ContinueOfWork(float time)
	{
		yield return new WaitForSeconds(time);
		ContinueWorkOfProductionLine();
	}

	private IEnumerator StandFinishedProduction()
	{
		// Waits one frame before checking the tutorial.
		yield return null;
		if (Singleton<ProductionController>.Instance.canShowTutorial)
		{
			Singleton<Tutorial>.Instance.TryToShow(TutorialStep.StandFinishedProduction, null, 0f);
			if (IsFinalStand())
			{
				Tutorial instance = Singleton<Tutorial>.Instance;
				TutorialStep step = TutorialStep.ShowParkingFlashEffect;
				// The parking flash runs only through this callback.
				instance.TryToShow(step, () => Singleton<Tutorial>.Instance.ShowParkingFlashAnimation(), 5f);
			}
		}
	}
}
