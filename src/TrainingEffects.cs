/*
 * Flags for whether a training raises accuracy, speed, strength or wages.
 */
using System;

[Serializable]
public struct TrainingEffects
{
	public bool willAccuracyIncrease;
	public bool willSpeedIncrease;
	public bool willStrengthIncrease;
	public bool willWagesIncrease;
}
