/*
 * Holds one car's serializable data and reports whether its saved state means parked or still
 * entering.
 */
using System;

[Serializable]
public class ParkingCarData
{
    public int id;
    public int typeId;
    public string parkingSpotId;
    public ParkingCarState state;
    public float sellingTime;
    public long price;
    public int idealPoints;
    public int sortingOrder;
    public ParkingCarRotateDirection rotateDirection;
    public bool isMovingAway;

    public bool WasParked()
    {
      return this.state == ParkingCarState.Parked;
    }

    public bool WasEnteringParking()
    {
      // A default (unset) state counts as entering, but any car flagged as moving away never does,
      // even when Ready or Moving.
      return (this.state == default(ParkingCarState) || this.state == ParkingCarState.Ready || this.state == ParkingCarState.Moving) && !this.isMovingAway;
    }
}
