/*
 * Serializable hiring state that Player saves: hired and unhired workers, when new offers appear,
 * and ints of workers already flashed.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class HumanResourcesData
{
	public List<Worker> employedWorkers = new List<Worker>();
	public List<Worker> notEmployedWorkers = new List<Worker>();
	public DateTime timeWhenNewWorkerOffersWillAppear;
	public List<int> workersForWhomFlashAnimationWasShown = new List<int>();
}
