/*
 * Pairs a quick-upgrade type with the sprite shown for it.
 */
using System;
using UnityEngine;

[Serializable]
public class UpgradeSprite
{
	public QuickUpgradeType upgrade;
	public Sprite sprite;
}
