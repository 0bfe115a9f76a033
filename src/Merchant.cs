/*
 * Schedules a merchant animation on the player's game clock and shows it when conditions allow.
 * The next appearance time lives in the player's merchant data and is saved through Player on
 * every change. A coroutine checks every 60 seconds and spawns the animation once that time has
 * passed and at least 8 cars are parked. Removing a car below that count hides the animation and
 * delays it, and Hide clears it and picks a new time.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Merchant : Singleton<Merchant>
{
    private const float AppearTimeStart = 5f;
    private const float AppearTimeEnd = 15f;
    private const float ShowDelay = 60f;
    private const float ExtraTime = 1;
    private const int NeedParkingCars = 8;
    private GameObject animation;
    public MerchantData data;

    void Start()
    {
        // Must run before the dateWasSelected check, since that property reads through data.
        data = Singleton<Player>.Instance.merchantData;
        if (dateWasSelected == false)
        {
            data.dateWasSelected = true;
            SetNextDateTimeOfAppearance(GetNextDateTimeOfAppearance());
        }
        StartCoroutine(ShowCoroutine());
    }
    public void OnCarWasRemoved()
    {
        if (IsEnoughParkingCars() == false && AnimationIsVisible())
        {
            DestroyAnimation();
            // Adds ExtraTime minutes times acceleration to the stored date, not to the current
            // time; with acceleration 2 the date moves two minutes later.
            SetNextDateTimeOfAppearance(nextDateTimeOfAppearance.AddMinutes(ExtraTime * Singleton<Player>.Instance.acceleration));
        }
    }
    private bool dateWasSelected => data.dateWasSelected;
    private DateTime nextDateTimeOfAppearance => data.nextDateTimeOfAppearance;
    IEnumerator ShowCoroutine()
    {
        // The first check waits a full delay, so an appearance can lag its due time by up to 60
        // seconds.
        yield return new WaitForSeconds(ShowDelay);
        while (true)
        {
            if (IsItTimeToDisplay() && AnimationIsVisible() == false && IsEnoughParkingCars())
            {
                ShowAnimation();
            }
            yield return new WaitForSeconds(ShowDelay);
        }
    }
    private bool IsItTimeToDisplay()
    {
        return nextDateTimeOfAppearance < Singleton<Player>.Instance.dateTime;
    }
    private bool IsEnoughParkingCars()
    {
        return Singleton<Parking>.Instance.data.parkingCars.Count >= NeedParkingCars;
    }
    private DateTime GetNextDateTimeOfAppearance()
    {
        // Picks random minutes in [5, 15] and scales them by acceleration; 10 with acceleration 3
        // gives 30 minutes after the player's current date.
        return Singleton<Player>.Instance.dateTime.AddMinutes(UnityEngine.Random.Range(AppearTimeStart, AppearTimeEnd) * Singleton<Player>.Instance.acceleration);
    }

    private void SetNextDateTimeOfAppearance(DateTime dateTime)
    {
        data.nextDateTimeOfAppearance = dateTime;
        Singleton<Player>.Instance.SaveMerchant(data);
    }

    private void ShowAnimation()
    {
        animation = Instantiate(Resources.Load("Animations/Mechant animation"), transform) as GameObject;
        Transform animationTransform = animation.transform;
        foreach (Transform child in animationTransform)
        {
            // Each direct child needs a Button component, and every one opens the panel.
            child.gameObject.GetComponent<Button>().onClick.AddListener(ShowPanel);
        }
        Singleton<Sounds>.Instance.PlaySound(SoundName.Merchant);
    }

    public void ShowPanel()
    {
        try
        {
            if (Singleton<PanelManager>.Instance.IsPanelVisible(Panel.Merchant) == false)
            {
                MoveAnimationToTheRight();
                Singleton<MerchantPanel>.Instance.ShowPanel();
            }
        }
        catch
        {
            DestroyAnimation();
            Singleton<ReportProblem>.Instance.ReportKnownProblem(Problem.ParkingCars);
        }
    }
    public void MoveAnimationToTheRight()
    {
        // The shift is 160 - (1 - aspectDiffrence) * 130, so aspectDiffrence 0 gives 30 and 1
        // gives 160.
        float value = (1 - Singleton<TransformWorldPositionToRectTransformPosition>.Instance.aspectDiffrence) * 130;
        transform.localPosition += new Vector3(160 - value, 0, 0);
    }
    private void DestroyAnimation()
    {
        Destroy(animation);
        animation = null;
    }

    public void Hide()
    {
        DestroyAnimation();
        // Subtracting the position from itself resets it to zero, which undoes the shift from
        // MoveAnimationToTheRight.
        transform.localPosition -= transform.localPosition;
        SetNextDateTimeOfAppearance(GetNextDateTimeOfAppearance());
    }
    public bool AnimationIsVisible()
    {
        return animation != null;
    }
}
