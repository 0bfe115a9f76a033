/*
 * Coroutines that, after an optional delay, credit a count once to the saved building or upgrading
 * time passed.
 */
using System.Collections;
using UnityEngine;

public partial class Stand : MonoBehaviour
{
  IEnumerator Wait(float time, int throops)
  {
    if (time > 0f)
      yield return new WaitForSeconds(time);

    // The added-flag stops later runs from counting again; nothing here clears it.
    if (buildingInProgress && !buildingTimeAdded)
    {
      data.buildingTimePassed += throops;
      buildingTimeAdded = true;
    }
  }

  IEnumerator Wait2(float time, int throops)
  {
    if (time > 0f)
      yield return new WaitForSeconds(time);

    if (upgradingInProgress && !upgradingTimeAdded)
    {
      data.upgradingTimePassed += throops;
      upgradingTimeAdded = true;
    }
  }
}
