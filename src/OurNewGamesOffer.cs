/*
 * Shuffles the Android offers once at start and gives each a show time from its slot's delay,
 * counted in minutes when testing and in days otherwise; a static call shows one offer by ID.
 */
using System;
using System.Linq;
using UnityEngine;

public class OurNewGamesOffer : Singleton<OurNewGamesOffer>
{
    [SerializeField] private NewGameOffer[] androidOffers;
    [SerializeField] private NewGameOffer[] iosOffers;
    private int[] delaysInTest = new[]{ 2, 4 };

    private void Start()
    {
        var random = new System.Random();
        androidOffers = androidOffers.OrderBy(d => random.Next()).ToArray();
        for (int i = 0; i < androidOffers.Length; i++)
        {
            // For example, the second shuffled offer is set to now plus 4 days, or plus 4 minutes
            // when testing.
            androidOffers[i].Init(Testing.ShouldShowGamesOfferFaster()
                ? DateTime.Now.AddMinutes(delaysInTest[i])
                : DateTime.Now.AddDays(delaysInTest[i]));
        }
    }

    public static void ShowGameOffer(string offerID)
    {
        Instance.androidOffers.First(a => a.offerID.Equals(offerID)).Show();
    }
}
