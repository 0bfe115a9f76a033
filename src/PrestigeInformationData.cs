/*
 * Serializable save record of whether the new-area message was closed.
 */
using System;

[Serializable]
public class PrestigeInformationData
{
	public bool newAreaIsAvailableMessageWasClosed;
}
