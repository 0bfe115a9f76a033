/*
 * Serializable record that carries one stand's name.
 */
using System;

[Serializable]
public struct WorkInformation
{
	public string standName;
}
