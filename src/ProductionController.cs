/*
 * Keeps the scene's production-line stands and their saved state, and unlocks the stands one at a
 * time. On Start it loads the saved data from Player, works out whether the whole line is built,
 * shows the quality-control objects if it is, starts Parking and corrects a save that has no
 * Available stand. Stands register through AddStand, and the list is sorted by number once the
 * expected count arrives. The neighbour lookups depend on that sort. StandWasBuilt reveals the
 * next hidden stand or, when none is left, celebrates, adds an era and saves.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ProductionController : Singleton<ProductionController>
{
    public ProductionControllerData data;
    [HideInInspector]
    public List<Stand> stands = new List<Stand>();
    [HideInInspector]
    public int normalAccelerationOfGameTime = 4;
    public GameObject qualityControl;
    public float upgradeAndBuildFrequency { get; private set; }
    [HideInInspector]
    public int numberOfStands = 5;
    [HideInInspector]
    public bool canShowTutorial;

    private void Start()
    {
        data = Player.Instance.productionControllerData;
        if (data.stands.Count > 0)
        {
            // The line counts as built only if no saved stand is still Available or Hidden. An
            // empty save counts as not built.
            data.allStandsWereBuilt = !data.stands.Any(x => x.Value.state == StandState.Available || x.Value.state == StandState.Hidden);
        }
        else
        {
            data.allStandsWereBuilt = false;
        }

        if (data.allStandsWereBuilt == true)
        {
            ShowQualityControlStand();
        }

        upgradeAndBuildFrequency = 0.1f;
        Parking.Instance.OnStart();
        // canShowTutorial stays false for the first second after Start.
        StartCoroutine(UpdateCanShowTutorial(1f));
        CheckForErrorInBuildingOfProductionLine();
    }

    public void AddStand(Stand stand)
    {
        stands.Add(stand);        
        // Sorting and material setup run only when the count equals numberOfStands exactly, so a
        // stand added after that does not trigger them again.
        if(stands.Count == numberOfStands)
        {
            // GetPreviousStand and GetNextStand index this list by stand number, so a stand's
            // position must equal its number minus one.
            stands = stands.OrderBy(x => x.number).ToList();
            
            foreach(Stand standToSetRequiredMaterials in stands)
            {
                standToSetRequiredMaterials.SetMaterialsRequiredToBuildSubassembly();
            }
        }
    }

    public void StandWasBuilt()
    {
        data.allStandsWereBuilt = true;
        // Only the first Hidden stand in list order becomes Available. The flag stays true only
        // when no stand is Hidden.
        for (int i = 0; i < stands.Count; i++)
        {            
            if (stands[i].state == StandState.Hidden)
            {
                data.allStandsWereBuilt = false;
                stands[i].ChangeState(StandState.Available);
                break;
            }
        }

        if (data.allStandsWereBuilt == true)
        {
            ShowQualityControlStand();
            Congratulations.Instance.ShowPanel(CongratulationsType.WholeProductionLine, () => Tutorial.Instance.TryToShow(TutorialStep.WholeProductionLineWasBuilt));
            Era.Instance.AddEra();
            Player.Instance.SaveProductionController(data);
        }
    }

    public bool BuildingsCantBeUpgraded()
    {
        return stands.All(x => x.IsAtMaxLevel()) && Storehouse.Instance.IsAtMaxLevel() && Parking.Instance.IsAtMaxLevel();
    }

    public bool IsPlayerTapping()
    {
        return stands.Any(x => x.tapByPlayerStarted == true);
    }

    public int NumberOfMaterialsRequiredToStartProduction ()
    {
        // Relies on the list being sorted and non-empty. Index 0 holds the lowest-numbered stand.
        return stands[0].materialsRequiredToBuildSubassembly;
    }

    private void ShowQualityControlStand ()
    {        
        foreach (Transform child in qualityControl.transform)
        {
            child.gameObject.SetActive(true);
        }        
    }

    #region get stand
    public Stand GetStandWhichRequiresRepair ()
    {
        for (int i = 0; i < stands.Count; i++)
        {
            // Returns the first stand in list order that reports upcoming maintenance, or null if
            // none does.
            if (stands[i].StandWillSoonRequireMaintenance() == true)
            {
                return stands[i];
            }
        }

        return null;
    }
    public Stand GetStand(int standNumber)
    {
        foreach (Stand tempStand in stands)
        {
            if (tempStand.number == standNumber)
            {
                return tempStand;
            }
        }

        return null;
    }

    public Stand GetStand(string standName)
    {
        foreach (Stand tempStand in stands)
        {
            if (tempStand.standName == standName)
            {
                return tempStand;
            }
        }

        return null;
    }

    public int GetStandNumber(string standName)
    {
        if (stands.Any(x => x.standName == standName) == false)
        {
            // Returns 0 when no stand has this name. Stand numbers start at 1, as
            // GetDefaultStandState shows.
            return 0;
        }

        return stands.First(x => x.standName == standName).number;
    }

    public Stand GetPreviousStand(int standNumber)
    {
        int index;
        // With 1-based numbers, stand 3 sits at index 2 and its predecessor at index 1. For stand
        // 1 the index is -1, which gives null.
        index = standNumber - 2;

        if (index >= 0)
        {
            return stands[index];
        }
        else
        {
            return null;
        }
    }

    public Stand GetNextStand(int standNumber)
    {
        int index;
        // The next stand after number n sits at index n. With 5 stands, stand 5 gives index 5,
        // which is not below 5, so it returns null.
        index = standNumber;

        if (index < stands.Count)
        {
            return stands[index];
        }
        else
        {
            return null;
        }
    }
    #endregion

    public bool SubassemblyCanBeMoved(Stand stand)
    {
        // A subassembly can move on only when the stand holds one and its taps have reached the
        // number needed.
        if(stand.subassembly != null)           
        {            
            if (stand.productionTaps >= stand.productionTapsNeeded)
            {
                return true;
            }
        }
        return false;
    }

    public void UpdateQuickButtonsForAllStands ()
    {
        foreach (Stand tempStand in stands)
        {
            tempStand.appearance.UpdateQuickButtons();
        }
    }

    #region initial state
    public StandState GetDefaultStandState (int standNumber)
    {
        // Only stand 1 starts Available. Every other stand starts Hidden until StandWasBuilt
        // reveals it.
        if (standNumber == 1)
        {
            return StandState.Available;
        }
        else
        {
            return StandState.Hidden;
        }
    }
    #endregion

    #region Tutorial    
    IEnumerator UpdateCanShowTutorial(float time)    
    {
        yield return new WaitForSeconds(time);
        canShowTutorial = true;
    }
    #endregion

    void CheckForErrorInBuildingOfProductionLine ()
    {
        // If the save has Hidden stands but none Available, no stand would be open to build. The
        // first Hidden entry in dictionary order is therefore made Available.
        if (data.stands.Any(x => x.Value.state == StandState.Hidden) == true)
        {
            if (data.stands.Any(x => x.Value.state == StandState.Available) == false)
            {
                data.stands.First(x => x.Value.state == StandState.Hidden).Value.state = StandState.Available;
            }
        }
    }
}
