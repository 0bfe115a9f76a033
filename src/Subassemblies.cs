/*
 * Restores and spawns subassemblies on the production line. On start it walks the player's saved
 * subassemblies: it pays out those marked to skip the rest of the stands, sends built ones to
 * parking, and respawns the rest, then resumes any storehouse countdown that was interrupted.
 * CreateNewSubassembly is a coroutine that counts down the storehouse preparation time, saving
 * after every tick, and then spawns a new subassembly for the car currently in production. Each
 * spawned object is stored in subassembliesGameObjects under its data id, so RemoveSubassembly can
 * destroy it later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Subassemblies : Singleton<Subassemblies>
{
    public SubassembliesData data;
    /// <summary>
    /// Keyed by subassembly data id; the ids come from numberOfCreatedSubassemblies, and Add throws
    /// if an id is already present.
    /// </summary>
    public Dictionary<int, GameObject> subassembliesGameObjects = new Dictionary<int, GameObject>();

    public GameObject subassemblyPrefab;
    public Transform subassembliesContainer;
    /// <summary>
    /// Set when a countdown is refused because the storehouse is upgrading, and cleared once a
    /// countdown actually begins.
    /// </summary>
    [HideInInspector] public bool upgradingIsInProgress;

    public const float startTimeOfPreparingRawMaterial = 5;

    private void Start ()
    {
        data = Singleton<Player>.Instance.subassembliesData;

        // Entries are removed in place, so i is stepped back after each RemoveAt to avoid skipping
        // the element that shifts into slot i.
        for (int i = 0; i < Singleton<Player>.Instance.subassembliesData.subassemblies.Count; i ++)
        {
            SubassemblyData subassemblyData = data.subassemblies[i];
            // Only the saved id is used; the car information itself is looked up again from
            // Production.
            subassemblyData.carInformation = Singleton<Production>.Instance.GetCarInformation(subassemblyData.carInformation.id);

            if (subassemblyData.skipRestOfStands)
            {
                if (!subassemblyData.wasPaid)
                {
                    // An unpaid skipped subassembly is credited here, with the payment animation
                    // suppressed for this payout.
                    Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
                    Player.AddMoney(subassemblyData.GetPrice());
                }
                data.subassemblies.RemoveAt(i);
                i--;
            }
            else if (subassemblyData.WasBuilt())
            {
                Singleton<Parking>.Instance.CreateParkingCar(subassemblyData, false);
                data.subassemblies.RemoveAt(i);
                i--;
            }
            else
                CreateSubassembly(subassemblyData);
        }

        // A positive timeLeft means a countdown was cut short; it restarts after half a second and
        // keeps the remaining time.
        if(data.timeLeft > 0)
            StartCoroutine(CreateNewSubassembly(0.5f));
    }

    private void CreateSubassembly ()
    {
        GameObject subassemblyClone = Instantiate(subassemblyPrefab, subassemblyPrefab.transform.position, Quaternion.identity);
        subassemblyClone.transform.SetParent(subassembliesContainer);

        Subassembly subassembly = subassemblyClone.GetComponent<Subassembly>();
        subassembly.data.carInformation = Singleton<Production>.Instance.GetCurrentlyManufacturedCar();
        if (!Singleton<Production>.Instance.WasCarDeveloped(subassembly.data.carInformation.id))
        {
            subassembly.circleParticleSystem.SetActive(true);
        }

        subassembly.MoveToNextWaypoint(false);

        // The id comes from the running counter, which is incremented before saving so the saved
        // counter never hands out this id again.
        subassembly.data.id = data.numberOfCreatedSubassemblies;
        data.numberOfCreatedSubassemblies ++;

        data.subassemblies.Add(subassembly.data);
        Singleton<Player>.Instance.SaveSubassemblies(data);

        subassembliesGameObjects.Add(subassembly.data.id, subassemblyClone);
    }

    private void CreateSubassembly (SubassemblyData subassemblyData)
    {
        GameObject subassemblyClone = Instantiate(subassemblyPrefab, subassemblyPrefab.transform.position, Quaternion.identity);
        subassemblyClone.transform.SetParent(subassembliesContainer);

        Subassembly subassembly = subassemblyClone.GetComponent<Subassembly>();
        subassemblyData.targetWaypoint -= 1;
        subassembly.data = subassemblyData;

        subassembly.data.carInformation = Singleton<Production>.Instance.GetCarInformation(subassembly.data.carInformation.id);
        if (!Singleton<Production>.Instance.WasCarDeveloped(subassembly.data.carInformation.id))
        {
            subassembly.circleParticleSystem.SetActive(true);
        }

        subassembly.MoveToNextWaypoint(true);
        subassembly.UpdateSavedAppearanceFullUpgrade();

        subassembliesGameObjects.Add(subassemblyData.id, subassemblyClone);
    }

    public void RemoveSubassembly (int subassemblyId)
    {
        // Throws if the id is unknown; this removes only the scene object, not the entry in
        // data.subassemblies.
        Destroy(subassembliesGameObjects[subassemblyId]);
        subassembliesGameObjects.Remove(subassemblyId);
    }

    public void Save ()
    {
        Singleton<Player>.Instance.SaveSubassemblies(data);
    }

    public float GetTimeOfPreparingRawMaterial ()
    {
        // Each storehouse level cuts the time by 2%: level 0 gives 5 seconds, level 3 gives 5 ×
        // 0.98³ ≈ 4.71 seconds.
        float time = startTimeOfPreparingRawMaterial;
        for (int i = 0; i < Singleton<Storehouse>.Instance.level; i ++)
            time *= 0.98f;
        return time;
    }

    public IEnumerator CreateNewSubassembly (float startDelay = 0)
    {
        // If the progress bar is already showing, a second call returns at once and starts
        // nothing.
        if (Singleton<Storehouse>.Instance.appearance.storehouseProgressbar.gameObject.activeInHierarchy)
            yield break;
        if (Singleton<Storehouse>.Instance.upgradingInProgress)
        {
            upgradingIsInProgress = true;
            yield break;
        }

        if (startDelay > 0)
            yield return new WaitForSeconds(startDelay);

        upgradingIsInProgress = false;
        Singleton<ProductionController>.Instance.stands[0].ChangeState(StandState.Production);
        Singleton<Storehouse>.Instance.appearance.CreateNewSubassemblyStarted();

        float decreaseProgressBarTime = 0.05f;
        // The total is divided by timeScale, while each tick subtracts 0.05 × timeScale. With a
        // base of 5, timeScale 1 and both multipliers at 1, the total is 5, which takes about 100
        // ticks of 0.05 seconds.
        float totalTimeOfPreparingRawMaterial = GetTimeOfPreparingRawMaterial() / OfflineIncomeManager.timeScale * Singleton<Bonuses>.Instance.GetReduceTimeOfProductPreparationInStorehouse() * Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.StorehouseWorkTime);
        if (data.timeLeft <= 0)
            data.timeLeft = totalTimeOfPreparingRawMaterial;

        // The loop stops only once timeLeft drops below zero, so it ends slightly negative. Start
        // then does not resume, and the next run starts from a fresh total.
        while (data.timeLeft >= 0)
        {
            data.timeLeft -= decreaseProgressBarTime * OfflineIncomeManager.timeScale;

            // This is a percentage: with a total of 5 and timeLeft of 2, the bar shows 60.
            float progressBarValue = (totalTimeOfPreparingRawMaterial - data.timeLeft)/ totalTimeOfPreparingRawMaterial * 100;
            Singleton<Storehouse>.Instance.appearance.storehouseProgressbar.SetValue(progressBarValue);

            // Saving on every tick lets Start resume the countdown with the remaining time after a
            // restart.
            Singleton<Player>.Instance.SaveSubassemblies(data);

            yield return new WaitForSeconds(decreaseProgressBarTime);
        }

        Singleton<Storehouse>.Instance.appearance.CreateNewSubassemblyFinished();
        // The coroutine ends after spawning one subassembly; it does not restart itself.
        CreateSubassembly();
    }
}
