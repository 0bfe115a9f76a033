/*
 * Saved subassembly state: the list, a creation counter and remaining time.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SubassembliesData
{
	public List<SubassemblyData> subassemblies = new List<SubassemblyData>();
	public int numberOfCreatedSubassemblies;
	public float timeLeft;
}
