/*
 * Serializable car-selling state: active flag, next car id, time left, reduction flag.
 */
using System;

[Serializable]
public class CarSellerData
{
	public bool isCurrentlySellingCar;
	public int nextCarId;
	public float timeLeft;
	public bool sellingTimeWasReduced;
}
