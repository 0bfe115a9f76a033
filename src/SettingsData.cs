using System;

[Serializable]
public class SettingsData
{
	public bool isMusicOn = true;
	public bool isSoundOn = true;
}
