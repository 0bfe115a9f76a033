/*
 * Saved record of a training: its start, end, completed count and effects.
 */
using System;

[Serializable]
public struct Training
{
	public DateTime startDate;
	public DateTime endDate;
	public int amountOfTrainingCompleted;
	public TrainingEffects trainingEffects;
}
