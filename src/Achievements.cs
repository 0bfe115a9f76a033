/*
 * Tracks the player's achievement progress for a Unity game and persists it through the Player
 * singleton. Start loads the saved AchievementsData from Player, or builds the default catalogue
 * from GetAchievementsData when no list exists, and prunes a fixed set of types either way.
 * Progress updates go through AddOrSetAmountForAchievement, which records the achievement's
 * previous state, changes it, and tells AchievementsPanel what changed. Every update then calls
 * Save, which writes to Player at most once per five-second window.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System;

public class Achievements : Singleton<Achievements>
{
    /// <summary>
    /// Public so other code can read it, but hidden from the Unity inspector; it stays null until
    /// Start or the first progress update fills it.
    /// </summary>
    [HideInInspector()]
    public AchievementsData data;
    /// <summary>
    /// Starts at default(DateTime), so the first Save call always passes the interval check.
    /// </summary>
    DateTime lastSaveTime;
    /// <summary>
    /// Minimum gap in seconds between writes to Player; Save compares this against TotalSeconds.
    /// </summary>
    const double intervalBetweenSaves = 5;

    // Use this for initialization
    void Start()
    {

        // Already loaded, so the saved progress is not reloaded or overwritten.
        if (data != null)
        {
            return;
        }

        data = Singleton<Player>.Instance.achievementsData;

        // With no saved object on Player, this empty AchievementsData has a null list, so the next
        // branch replaces it with the defaults.
        if (Singleton<Player>.Instance.achievementsData == null)
        {
            data = new AchievementsData();
        }

        // A null list means nothing was ever stored, so the whole object is swapped for a freshly
        // built catalogue and written out straight away.
        if (data.achievements == null)
        {
            data = GetAchievementsData();
            // Pruning runs on both branches, so the listed types are dropped from stored data as
            // well as from a fresh catalogue.
            RemoveSomeAchievements();
            Save();
        }
        else
        {
            RemoveSomeAchievements();
            for (int i = 0; i < data.achievements.Count; i++)
            {
                // Loaded achievements recompute their collectable flag, because the saved flag may
                // not match the stored amount and level.
                data.achievements[i].UpdateRewardCanBeCollected();
            }

            // The menu pulse only starts here; this method never stops it.
            if (data.achievements.Any(a => a.rewardCanBeCollected))
            {
                Singleton<AchievementsPanel>.Instance.StartOrStopMenuPulseAnimation(true);
            }
        }
    }

    /// <summary>
    /// Builds a new object and list on every call, so the caller can change the result without
    /// affecting later calls. Only the Storehouse, Stand and Parking entries pass false and 1 as
    /// the last two arguments; all the others pass true and 0.
    /// </summary>
    public static AchievementsData GetAchievementsData() {
 
        // Each entry pairs a list of longs with a list of ints of the same length; Prestige has
        // ten entries, each with the value 1.
        return new AchievementsData() { achievements = new List<Achievement>() {
 
        new Achievement (AchievementType.Tap, "Tapnij x razy",
                new List<long> { 200,   1000,    5000,   25000,  75000,  200000 }, new List<int> { 5,5,5,5,5,5 }, true, 0 ),

        new Achievement (AchievementType.Money, "Zbierz x pieniędzy",
                new List<long> { 100000, 3000000,   30000000,  300000000,10000000000,100000000000,1000000000000  }, new List<int> { 5,5,5,5,5,5,5 }, true, 0 ),

        new Achievement (AchievementType.Fans, "Zbierz x fanów",
                new List<long> { 200  ,    3000,   20000,   250000,   1500000,  10000000  }, new List<int> { 5,5,5,5,5,5 }, true, 0 ),

        new Achievement (AchievementType.Crystals, "Zbierz x kryształów",
                new List<long> { 100  ,    500,    2500,    10000,    50000,    250000  }, new List<int> { 5,5,5,5,5,5 }, true, 0 ),

        new Achievement (AchievementType.Achievement, "Zdobądź x osiągnięć",
                new List<long> { 5    ,    25,     45,     70,     100 ,    150     }, new List<int> { 5,5,5,5,5,5 }, true, 0 ),

        new Achievement (AchievementType.Prestige, "Zrób prestiż x razy",
                new List<long> { 1    ,    1,      1,      1,      1,      1,      1,     1,      1,  1 }, new List<int> { 5,5,5,5,5,5,5,5,5,5 }, true, 0 ),

        new Achievement (AchievementType.DailyLogin, "Odbierz nagrodę dzienną x razy",
                new List<long> { 1,3,         5,       7,     10,      14 }, new List<int> { 5,5,5,5,5,5 }, true, 0 ),

        new Achievement (AchievementType.Task, "Wykonaj x zadań",
                new List<long> { 1,      5  ,   15,     35,     50,      100 }, new List<int> { 5,5,5,5,5,5 }, true, 0 ),

        new Achievement (AchievementType.SellCar, "Sprzedaj x samochodów",
                new List<long> {10,    200,    1000,    10000,  50000,  200000  }, new List<int> { 5,5,5,5,5,5 }, true, 0 ),

        new Achievement (AchievementType.PowerUp, "Kliknij x power upów",
                new List<long> {5    ,    50,     250,  500,  1000,    5000    }, new List<int> { 5,5,5,5,5,5 }, true, 0 ),

        new Achievement (AchievementType.JoinCompany, "Dołącz do spółki",
                new List<long> {1 }, new List<int> { 5 }, true, 0 ),

        new Achievement (AchievementType.Chat, "Napisz coś na czacie",
                new List<long> {1 }, new List<int> { 1 }, true, 0 ),

        new Achievement (AchievementType.IdealWorker, "Wymaksuj pracownika wybitnego",
                new List<long> {1 }, new List<int> { 15 }, true, 0 ),

        new Achievement (AchievementType.IdealCar, "Wyprodukuj idealny samochód",
                new List<long> {1 }, new List<int> { 10 }, true, 0 ),

        new Achievement (AchievementType.DismissWorker, "Zwolnij pracownika",
                new List<long> {1 }, new List<int> { 1 }, true, 0 ),

        new Achievement (AchievementType.EmployWorker, "Posiadaj x pracowników",
                new List<long> {15 }, new List<int> { 5 }, true, 0 ),

        new Achievement (AchievementType.ProductionLine, "Wybuduj całą linię produkcyjną",
                new List<long> {5 }, new List<int> { 5 }, true, 0 ),

        new Achievement (AchievementType.BuildCar, "Zbuduj x samochodów",
                new List<long> {20    ,    400,    2000,   20000,  100000, 400000 }, new List<int> { 5,5,5,5,5,5 }, true, 0 ),

        new Achievement (AchievementType.Storehouse, "Posiadaj magazyn na x poziomie",
                new List<long> {5    ,    10,     20,     30,     40    ,  49    }, new List<int> { 5,5,5,5,5,5 }, false, 1 ),

        new Achievement (AchievementType.Stand, "Posiadaj stanowisko na x poziomie",
                new List<long> {2    ,    6,      10,     15     , 20    , 24     }, new List<int> { 5,5,5,5,5,5 }, false, 1 ),

        new Achievement (AchievementType.Parking, "Posiadaj parking na x poziomie",
                new List<long> {5    ,    10,     20,     30,     40    ,  49   }, new List<int> { 5,5,5,5,5,5 }, false, 1 ),

        new Achievement (AchievementType.CompanyTask, "Weź udział w x zadaniach spółki",
                new List<long> {3    ,    10,     30,     100,    250    ,   1000  }, new List<int> { 5,5,5,5,5,5 }, true, 0 ),

        new Achievement (AchievementType.TrainingOfWorker, "Przeszkól pracownika x razy",
                new List<long> {5    ,    15,     20,     25,    35    ,   40  }, new List<int> { 5,5,5,5,5,5 }, true, 0 ),

        new Achievement (AchievementType.Days, "Graj x dni (czasu w grze)",
                new List<long> {2    ,    10,      25,    65,     120,  365   }, new List<int> { 5,5,5,5,5,5 }, true, 0 ),

        new Achievement (AchievementType.Salary, "Wydaj na pensję x pieniędzy",
                new List<long> {5000,50000,     150000,     300000,     500000,     1000000  }, new List<int> { 5,5,5,5,5,5 }, true, 0 )
                }};
    }

    /// <summary>Упрощенная функция SetAmountForAchievement для использования без дополнительных параметров.</summary>
    public void SetAmountForAchievement(long amount, AchievementType type) {
        // Passes add = false, so the stored amount is overwritten rather than increased.
        AddOrSetAmountForAchievement(amount, type, false);
    }
    /// <summary>Упрощенная функция AddAmountForAchievement.</summary>
    public void AddAmountToAchievement(long amount, AchievementType type) {
        // Passes add = true, so the amount is added to the current value.
        AddOrSetAmountForAchievement(amount, type, true);
    }

    /// <summary>
    /// Called by gameplay code for every progress event; it is the only place here where an
    /// achievement's amount changes.
    /// </summary>
    public void AddOrSetAmountForAchievement(long amount, AchievementType type, bool add) {
        // Loads the data on demand, so an update that arrives before Unity has run Start still has
        // a list to work with.
        if (data == null)
            Start();
        var achievement = data.achievements.FirstOrDefault(a => a.type == type);
        // The amount, level and reward flag are copied before the change, so the panel can compare
        // old and new values, for example to detect that a level was crossed.
        var prevAmount = achievement.amount;
        var prevLevel = achievement.level;
        var prevRewardCanBeCollected = achievement.rewardCanBeCollected;
        achievement.AddOrSetAmount(amount, add);
        Singleton<AchievementsPanel>.Instance.OnAddOrSetAmountForAchievement(prevAmount, prevLevel, achievement, prevRewardCanBeCollected);
        // Every update asks for a save, but the throttle in Save drops calls made within five
        // seconds of the last write.
        Save();
    }

    /// <summary>
    /// Removes five types by name; it runs after loading, so these types never appear in the list
    /// other methods see.
    /// </summary>
    private void RemoveSomeAchievements() {

        RemoveAchievement(AchievementType.JoinCompany);
        RemoveAchievement(AchievementType.Chat);
        RemoveAchievement(AchievementType.CompanyTask);
        RemoveAchievement(AchievementType.Fans);
        RemoveAchievement(AchievementType.IdealCar);
    }

    private void RemoveAchievement(AchievementType type) {
        if (data.achievements.Any(a => a.type == type)) {
            // Removes only the first entry of that type; if a type appeared twice, the second
            // entry would stay.
            data.achievements.Remove(data.achievements.First(a => a.type == type));
        }
    }

    private long GetSumOfAmounts() {
        // Adds up the raw amount of every remaining achievement as a long.
        return data.achievements.Sum(a => a.amount);
    }

    public void Save() {
        // засейвим не внеочереди если интервал еще не прошел
        if ((Player.DateTimeUtcNow() - lastSaveTime).TotalSeconds < intervalBetweenSaves)
            return;

        // The timestamp is updated before writing; a call that is skipped does not move it. For
        // example, with saves at 0 s and 3 s, the one at 3 s is dropped and the next write can
        // happen at 5 s or later.
        lastSaveTime = Player.DateTimeUtcNow();
        Singleton<Player>.Instance.SaveAchievements(data);
    }
}
