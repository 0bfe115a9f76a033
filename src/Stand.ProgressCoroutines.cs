/*
 * Stand coroutines that advance timed work: OnUpgrading counts upgrade time until
 * UpgradingCompleted, OnProduction drives a worker's automatic taps, and AddBuildingTimeAfter adds
 * building time after a delay. Each stops once its loop condition fails.
 */
using System.Collections;
using UnityEngine;

public partial class Stand : MonoBehaviour
{
    private IEnumerator OnUpgrading()
    {
        while (upgradingInProgress)
        {
            // Adds the step and then waits the same number of seconds, so elapsed time follows
            // real time.
            data.upgradingTimePassed += Singleton<ProductionController>.Instance.upgradeAndBuildFrequency;
            if (upgradingTimePassed >= upgradingTimeInSeconds)
                UpgradingCompleted();
            Singleton<Player>.Instance.SaveStand(number, data);
            yield return new WaitForSeconds(Singleton<ProductionController>.Instance.upgradeAndBuildFrequency);
        }
    }

    private IEnumerator OnProduction()
    {
        while (productionTaps < productionTapsNeeded && worker != null && !worker.trains && subassembly != null && state == StandState.Production)
        {
            float timeLeft = timeOfFinishingSingleWork;
            float strength = Singleton<Bonuses>.Instance.GetStrongerWorkersMultiplier();

            while (timeLeft >= 0f && subassembly != null && productionTaps < productionTapsNeeded && worker != null && !worker.trains)
            {
                timeLeft -= Time.deltaTime * OfflineIncomeManager.timeScale;
                // Grows linearly to strength: with a 3-second cycle, after 1.5 seconds timeLeft /
                // 3 is 0.5 and the bonus is half of strength.
                additionalProductionTaps = Mathf.Lerp(0f, strength, 1f - timeLeft / timeOfFinishingSingleWork);
                OnTapUpdate();
                yield return null;

                // wait while the stand is being upgraded
                while (state == StandState.Upgrading)
                    yield return null;
            }

            // Reset before the real tap, so the finished cycle is not counted twice in
            // GetProductionTapsWithBonus.
            additionalProductionTaps = 0f;
            if (worker != null && !worker.trains && subassembly != null)
                Tap(true, strength);
        }

        TryToFinishWorkOfWorker();
    }

    private IEnumerator AddBuildingTimeAfter(float delay, int seconds)
    {
        if (delay > 0f)
            yield return new WaitForSeconds(delay);

        if (buildingInProgress && !skipBuildingTimeAdd)
        {
            data.buildingTimePassed += seconds;
        }
        // One call uses up the skip flag, whether or not time was added.
        skipBuildingTimeAdd = false;
    }
}
