/*
 * Moves one car through parking waypoints and keeps its look in step. SetNextWaypoint sets the
 * target, turns the sprite and redoes the draw order; Move then tweens the car there, and
 * ArrivedToWaypoint removes the car, parks it, or marks it Ready and hands it back to
 * ParkingDriver. Saved values sit in data, and most properties read straight from it.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class ParkingCar : CarPartGraphics
{
    public GameObject circleParticleSystem;
    public ParticleSystemRenderer extraParticles;

    [HideInInspector]
    public Waypoint sourceWaypoint;
    [HideInInspector]
    public Waypoint targetWaypoint;
    [HideInInspector]
    public Waypoint parkingSpot;

    [HideInInspector]
    public ParkingCarData data = new ParkingCarData();

    private const float AdditionalSpeedDuration = 2.5f;
    private const float AdditionalSpeedMultiplier = 2f;

    private const int SortingOrder = 10;

    /// <summary>
    /// Can't be changed, some formulas depend on this value
    /// </summary>
    public float speed = 1.55555f;

    private float _speedMultiplier = 1f;

    [HideInInspector]
    public bool soldToMerchant;

    public int typeId => data.typeId;

    public int id => data.id;

    public long price => data.price;

    public float sellingTime => data.sellingTime;

    public ParkingCarState state => data.state;

    public bool isMovingAway => data.isMovingAway;

    private ParkingCarRotateDirection rotateDirection => data.rotateDirection;

    public void UpdateSprite()
    {
        // The sheet holds two sprites per type: typeId*2 for Up, the next one for other
        // directions. For example, type 3 uses 6 facing Up and 7 otherwise.
        Sprite[] redCar = Resources.LoadAll<Sprite>("Sprites/Cars");
        int index = typeId * 2;

        if (rotateDirection != ParkingCarRotateDirection.Up)
        {
            index++;
        }

        ChangeSprite(redCar[index]);
        // Only Right is unflipped, so Down is a flipped Right sprite and Up is also flipped.
        spriteRenderer.flipX = rotateDirection != ParkingCarRotateDirection.Right;
    }

    /// <summary>
    /// A WaitingToLeave car always faces Down. Otherwise, a target to the right and lower gives
    /// Right, one to the right and not lower gives Up, and any other gives Down. For example, from
    /// (0,0) to (2,-1): dx is -2 &lt; 0 and dy is 1 &gt; 0, so Right.
    /// </summary>
    private ParkingCarRotateDirection GetRotateDirection(Vector3 targetPosition)
    {
        if (state == ParkingCarState.WaitingToLeave)
        {
            return ParkingCarRotateDirection.Down;
        }

        if (transform.position.x - targetPosition.x < 0)
        {
            if (transform.position.y - targetPosition.y > 0)
            {
                return ParkingCarRotateDirection.Right;
            }
            else
            {
                return ParkingCarRotateDirection.Up;
            }
        }
        else
        {
            return ParkingCarRotateDirection.Down;
        }
    }

    private void RotateCar(Vector3 targetPosition)
    {
        ParkingCarRotateDirection newDirection = GetRotateDirection(targetPosition);

        // Skipping an unchanged direction avoids reloading the sprite sheet on every waypoint.
        if (rotateDirection == newDirection)
        {
            return;
        }

        data.rotateDirection = newDirection;
        UpdateSprite();
    }

    private void UpdateSortingOrder()
    {
        // The next target wins, and parkingSpot is used once arrival clears targetWaypoint. A
        // sortingIndex of 5 gives order 15.
        int baseIndex = (targetWaypoint ?? parkingSpot).sortingIndex;
        int newSortingOrder = SortingOrder + baseIndex;
        spriteRenderer.sortingOrder = newSortingOrder;
        SetSortingOrdersForCircleParticlesAndExtraParticles();

        data.sortingOrder = newSortingOrder;
    }

    /// <summary>
    /// Ready to pick up and sell car
    /// </summary>
    public bool IsReadyToMove()
    {
        return state == ParkingCarState.Init || state == ParkingCarState.Ready ||
               state == ParkingCarState.WaitingToLeave;
    }

    /// <summary>
    /// State checks come before isMovingAway, so a car moving away while in Init, Ready or
    /// WaitingToLeave gets that state's number rather than 4.
    /// </summary>
    public object MovingPriority()
    {
        if (state == ParkingCarState.Init)
        {
            return 1;
        }

        if (state == ParkingCarState.Ready)
        {
            return 2;
        }

        if (state == ParkingCarState.WaitingToLeave)
        {
            return 3;
        }

        if (isMovingAway)
        {
            return 4;
        }

        return 0;
    }

    internal void SetNextWaypoint(Waypoint newTargetWaypoint)
    {
        targetWaypoint = newTargetWaypoint;
        RotateCar(newTargetWaypoint.transform.position);
        UpdateSortingOrder();
    }

    private void ArrivedToWaypoint()
    {
        // The stamp is set before branching, so every arrival records it, removals included.
        targetWaypoint.lastDateTimeCarWasHere = DateTime.UtcNow;

        if (targetWaypoint.IsAwayWaypoint())
        {
            Singleton<Parking>.Instance.RemoveCar(this);
        }
        else if (targetWaypoint.isParkingSpot && !isMovingAway)
        {
            // Only a parking spot reached while not moving away parks the car. Clearing the target
            // makes later sorting use parkingSpot.
            sourceWaypoint = targetWaypoint;
            targetWaypoint = null;
            data.state = ParkingCarState.Parked;
            CarWasParked();
        }
        else
        {
            sourceWaypoint = targetWaypoint;
            targetWaypoint = null;
            data.state = ParkingCarState.Ready;
            Singleton<ParkingDriver>.Instance.MoveParkingCar(this, true);
        }
    }

    private void CarWasParked()
    {
        Singleton<Parking>.Instance.appearance.UpdateParkingIsFullLabel();
        Singleton<CarSeller>.Instance.StartSellingNextCar();
        // Parking data is saved only after the next sale has been started.
        Singleton<Player>.Instance.SaveParking(Singleton<Parking>.Instance.data);
        Singleton<Tutorial>.Instance.TryToShow(TutorialStep.CarParked, null, 0f);
    }

    public int GetParkingSpotNumber()
    {
        return parkingSpot == null ? -1 : parkingSpot.GetParkingSpotNumber();
    }

    public void SetSortingOrdersForCircleParticlesAndExtraParticles()
    {
        circleParticleSystem.GetComponent<ParticleSystemRenderer>().sortingOrder = spriteRenderer.sortingOrder - 1;
        extraParticles.sortingOrder = spriteRenderer.sortingOrder;
    }

    public void Move()
    {
        data.state = ParkingCarState.Moving;

        // targetWaypoint must have been set through SetNextWaypoint first.
        Vector3 destination = targetWaypoint.transform.position;
        // With SetSpeedBased the second argument is units per second. The multiplier is read only
        // when the tween starts, so a boost affects only moves started during it.
        transform.DOMove(destination, speed * OfflineIncomeManager.timeScale * _speedMultiplier, false)
            .SetSpeedBased().SetEase(Ease.Linear).OnComplete(ArrivedToWaypoint);
    }

    public void SetParkingSpot(Waypoint newParkingSpot)
    {
        parkingSpot = newParkingSpot;
        data.parkingSpotId = newParkingSpot.id;
    }

    public void AdditionalSpeed()
    {
        // The multiplier jumps to 2 and then eases back to 1 over 2.5 seconds.
        _speedMultiplier = AdditionalSpeedMultiplier;

        DOTween.To(() => _speedMultiplier, (x) =>
        {
            _speedMultiplier = x;
        }, 1f, AdditionalSpeedDuration);
    }
}
