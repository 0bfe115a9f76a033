using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UpgradeSystem;

public class Map : Singleton<Map>
{
}

public class MapPanel : Singleton<MapPanel>
{
}
