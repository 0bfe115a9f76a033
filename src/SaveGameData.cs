/*
 * Serializable wrapper for a dictionary of saved values keyed by string.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SaveGameData
{
	public Dictionary<string, object> dictionary = new Dictionary<string, object>();
}
