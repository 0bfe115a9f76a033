/*
 * After a one-second delay, and only if the API manager has a token, requests refund data from the
 * API and applies it to the game state. The callback parses the response into a RefundJSON and
 * passes it to ApplyRefund. That method sets company name, money, crystals, prestige and
 * researched cars, then raises stands, parking and storehouse to a target level.
 */
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json.Linq;
using UnityEngine;


public class RefundFromApi : MonoBehaviour
{
    private void Start()
    {
        StartCoroutine(StartWithDelay(1f));
    }

    private IEnumerator StartWithDelay(float delay)
    {
        yield return new WaitForSeconds(delay);

        if (Singleton<ApiManager>.Instance.HasToken())
        {
            Singleton<ApiManager>.Instance.GetRefund(json =>
            {
                // Unity's JsonUtility fills RefundJSON by matching field names to the JSON keys.
                RefundJSON refundJson = JsonUtility.FromJson<RefundJSON>(json.ToString());
                ApplyRefund(refundJson);
            });
        }
    }

    private void ApplyRefund(RefundJSON refundJson)
    {
        // A null or empty company name leaves the current company and its saved value unchanged.
        if (!string.IsNullOrEmpty(refundJson.company_name))
        {
            Singleton<Player>.Instance.company = refundJson.company_name;
            SaveGame.SaveString("company", refundJson.company_name, false);
        }

        // The next payment animation is suppressed before each grant, so neither money nor
        // crystals trigger one.
        Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
        Player.AddMoney(refundJson.money, 0f);
        Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
        Player.AddCrystals(refundJson.crystals, AnalyticsEvents.SourceOfCrystalEarnings.RefundFromApi);

        // Prestige is only raised, never lowered.
        if (Singleton<Player>.Instance.prestige < refundJson.prestige_level)
        {
            Player.SetPrestige(refundJson.prestige_level);
        }

        // Ends development for indices 0 up to highest_car_researched minus one; a value of 3
        // finishes 0, 1 and 2, and zero does nothing.
        for (int i = 0; i < refundJson.highest_car_researched; i++)
        {
            StartCoroutine(Singleton<Production>.Instance.EndDevelopmentCoroutine(i, 0f));
        }

        ApplyRefundForBuildings(refundJson);
    }

    private void ApplyRefundForBuildings(RefundJSON refundJson)
    {
        if (refundJson.highest_building_lvl <= 0)
        {
            return;
        }
        
        StartCoroutine(Singleton<Sounds>.Instance.DisableSoundsForATime(2));

        foreach (var stand in Singleton<ProductionController>.Instance.stands)
        {
            // Available or hidden stands are built first, then upgraded.
            if (stand.state == StandState.Available || stand.state == StandState.Hidden)
            {
                stand.BuildingCompleted();
            }

            // Upgrades one level per pass: level 2 with target 5 takes three passes, stopping
            // early at max level.
            while (stand.level < refundJson.highest_building_lvl && !stand.IsAtMaxLevel())
            {
                stand.UpgradingCompleted();
            }
        }

        // Appearance refreshes are paused during the upgrade loop and applied once afterwards.
        Singleton<Parking>.Instance.appearance.updateAppearance = false;
        
        while (Singleton<Parking>.Instance.level < refundJson.highest_building_lvl && !Singleton<Parking>.Instance.IsAtMaxLevel())
        {
            Singleton<Parking>.Instance.UpgradingCompleted();
        }
        
        Singleton<Parking>.Instance.appearance.updateAppearance = true;
        Singleton<Parking>.Instance.appearance.UpdateAppearance();

        while (Singleton<Storehouse>.Instance.level < refundJson.highest_building_lvl && !Singleton<Storehouse>.Instance.IsAtMaxLevel())
        {
            Singleton<Storehouse>.Instance.UpgradingCompleted();
        }
    }
}
