/*
 * Saved task progress: the chosen task, the choices, creation and next-availability times, and a
 * counter for each goal.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class TasksData
{
	public TasksState state;
	public Task selectedTask;
	public List<Task> tasksToSelectFrom;
	public DateTime timeWhenTasksWereCreated;
	public DateTime timeWhenNewTasksWillBeAvailable;
	public int numberOfCarsBuilt;
	public int numberOfWorkersToTrain;
	public int numberOfBuildingsToUpgrade;
	public int numberOfTaps;
}
