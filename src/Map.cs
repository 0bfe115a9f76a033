/*
 * Declares two empty classes, each deriving from Singleton with itself as the type argument.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Map : Singleton<Map>
{
}

public class MapPanel : Singleton<MapPanel>
{
}
