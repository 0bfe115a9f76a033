/*
 * Plain data holder with three settable auto-properties and an empty constructor.
 */
using UnityEngine;
public class FansBattleJSON
{
	/// <summary>
	/// Unsigned, so this count can never be negative.
	/// </summary>
	public ulong total_fans
	{
		get;
		set;
	}

	public FansBattleJSON()
	{
	}

	public string country_code
	{
		get;
		set;
	}

	public int rank
	{
		get;
		set;
	}
}
