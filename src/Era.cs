/*
 * Tracks the current era in the player's shared EraData and advances it when upgrades are high
 * enough. On Start it takes that data from Player and redraws the turn and road sprites at the end
 * of the frame. AddEra raises the era, saves it through Player and redraws at once.
 */
using System.Collections;
using UnityEngine;

public class Era : Singleton<Era>
{
    [HideInInspector]
    public int maxEra = 5;
    public SpriteRenderer upperTurn;
    public SpriteRenderer lowerTurn;
    public SpriteRenderer storehouseRoad;
    public SpriteRenderer departureRoad;

    private EraData data;

    private int era => data.era;

    public void TryToAddEra()
    {
        //Nomenklatura:
        int qaEra = 5;  //Ilość ulepszeń na każdą ere.
        int aAera = 10;

        //Warunki wyrażone powyżej nomenklaturą:
        if (era >= 1 && era < maxEra
            && GetMinStandUpgradeLevel() >= qaEra * era- 1 
            && Singleton<Storehouse>.Instance.level >= aAera * era - 1)
            AddEra();
    }
    public void AddEra()
    {
        data.era += 1;
        Singleton<Player>.Instance.SaveEra(data);
        UpdateEraAppearance();
    }

    public int GetEra()
    {
        return era;
    }

    private IEnumerator UpdateEraAppearanceInNextFrame()
    {
        yield return new WaitForEndOfFrame();
        UpdateEraAppearance();
    }

    private void Start()
    {
        data = Singleton<Player>.Instance.eraData;
        StartCoroutine(UpdateEraAppearanceInNextFrame());
    }

    private void UpdateEraAppearance()
    {
        // Turn sprites use index era-1, floored at 0: era 3 picks sprite 2, while eras 0 and 1
        // both pick sprite 0.
        int aAera = era > (1) ? era - 1 : 0;
        upperTurn.sprite = Resources.LoadAll<Sprite>("Sprites/Turns/upper/upper turn-0")[aAera];
        lowerTurn.sprite = Resources.LoadAll<Sprite>("Sprites/Turns/lower/lower turn-0")[aAera];
        // Road sprites are indexed by era itself and are left unchanged once maxEra is reached.
        if (era < maxEra)
        {
            storehouseRoad.sprite = Resources.LoadAll<Sprite>("Sprites/Roads/road storehouse-0")[era];
            departureRoad.sprite = Resources.LoadAll<Sprite>("Sprites/Roads/road departure-0")[era];
        }
    }

    private int GetMinStandUpgradeLevel()
    {
        // Needs at least one stand. The result is the lowest stand level, capped at the first
        // stand's maxLevel.
        int minUpgradeLevel = ProductionController.Instance.stands[0].maxLevel;
        foreach (Stand stand in ProductionController.Instance.stands)
            if (stand.level < minUpgradeLevel)
                minUpgradeLevel = stand.level;
            
            return minUpgradeLevel;
    }
}
