/*
 * Models a hired worker: the constructor draws name, perk, training count and base wages from the
 * HumanResources singleton, then sets stat caps from the perk. The Perk property reads the stored
 * perk with SpeedAtOneShift treated as Speed, so the caps, wages and other checks all see it that
 * way. Wages scales the base pay by the current accuracy, speed and strength. CanTrain compares
 * those stats with the caps, while IsIdeal compares them with the fixed limit of 20.
 */
using System;
using Newtonsoft.Json;

public class Worker
{
    public int id;

    public string name;

    public int availableTraining;
    
    public int wages;

    public Perks perk;

    public WorkInformation workInformation;
    
    public Characteristics characteristics;

    public Training trainingInformation;

    public Dates dates;
    
    public bool trains;

    public bool hiredByPayingCrystals;

    private static int maxRandomCharacteristic = 20;

    /// <summary>
    /// Only the second constructor increments this, starting at 0, so ids are unique only among
    /// workers built that way in this process.
    /// </summary>
    private static int idIncrementor;
    

    /// <summary>
    /// Ignored by Json.NET, so only the raw perk field is saved and loaded.
    /// </summary>
    [JsonIgnore]
    public Perks Perk
    {
        get => (perk == Perks.SpeedAtOneShift ? Perks.Speed : perk);
        set => perk = value;
    }

    /// <summary>
    /// Leaves fields at their defaults and draws nothing from HumanResources.
    /// </summary>
    public Worker()
    {
    }
    
    public Worker(string workerStand, bool hiredByPayingCrystals)
    {
        // Set before the random draws.
        workInformation.standName = workerStand;
        
        id = idIncrementor++;
        name = Singleton<HumanResources>.Instance.GetRandomName();
        Perk = Singleton<HumanResources>.Instance.GetPerk(hiredByPayingCrystals);
        availableTraining = Singleton<HumanResources>.Instance.GetAvailableTraining(hiredByPayingCrystals);
        wages = Singleton<HumanResources>.Instance.GetWages();
        // Must follow the Perk assignment, because the caps are chosen from it.
        SetMaxCharacteristics();

        this.hiredByPayingCrystals = hiredByPayingCrystals;
    }

    public void SetMaxCharacteristics()
    {
        if (Perk == Perks.Retiree)
        {
            characteristics.maxAccuracy = maxRandomCharacteristic / 2;
            characteristics.maxSpeed = maxRandomCharacteristic / 2;
            characteristics.maxStrength = 0;
        }
        else if (Perk == Perks.Loyalty)
        {
            characteristics.maxAccuracy = maxRandomCharacteristic / 2;
            characteristics.maxSpeed = maxRandomCharacteristic / 2;
            characteristics.maxStrength = maxRandomCharacteristic / 2;
        }
        else if (Perk == Perks.Accuracy)
        {
            characteristics.maxAccuracy = maxRandomCharacteristic;
            characteristics.maxSpeed = maxRandomCharacteristic / 2;
            characteristics.maxStrength = maxRandomCharacteristic / 2;
        }
        else if (Perk == Perks.Speed)
        {
            characteristics.maxAccuracy = maxRandomCharacteristic / 2;
            characteristics.maxSpeed = maxRandomCharacteristic;
            characteristics.maxStrength = maxRandomCharacteristic / 2;
        }
        else if (Perk == Perks.Strength)
        {
            characteristics.maxAccuracy = maxRandomCharacteristic / 2;
            characteristics.maxSpeed = maxRandomCharacteristic / 2;
            characteristics.maxStrength = maxRandomCharacteristic;
        }
        else if (Perk == Perks.Outstanding)
        {
            characteristics.maxAccuracy = maxRandomCharacteristic;
            characteristics.maxSpeed = maxRandomCharacteristic;
            characteristics.maxStrength = maxRandomCharacteristic;
        }
    }

    public bool IsMaintenancePerson()
    {
        // Compares the stand name with one fixed stand name.
        return workInformation.standName == "Konserwator";
    }

    public int Wages()
    {
        int pointsFromCharacteristics = characteristics.accuracy + characteristics.speed + characteristics.strength;
        int multiply = (characteristics.accuracy + 1) * (characteristics.speed + 1) * (characteristics.strength + 1);
        float incomeWorkMultiplierChange = 0.056f;
        return Perk == Perks.Loyalty || pointsFromCharacteristics == 0 ? wages : wages + Convert.ToInt32(wages * multiply * incomeWorkMultiplierChange);
    }
    
    public bool IsIdeal()
    {
        return characteristics.accuracy == maxRandomCharacteristic && characteristics.speed == maxRandomCharacteristic && characteristics.strength == maxRandomCharacteristic;
    }

    public bool CanTrain()
    {
        return characteristics.accuracy < characteristics.maxAccuracy ||
               characteristics.speed < characteristics.maxSpeed ||
               characteristics.strength < characteristics.maxStrength;
    }
}
