/*
 * Holds scene references for the quick upgrade panel: the piggybank button and its text, the
 * scroll view, the safe object, a parent for era containers, and one container prefab per era,
 * which GetEraContainer picks by era number.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class QuickUpgradePanelUI : MonoBehaviour
{
    public Button piggybank;
    public TextMeshProUGUI piggybankText;
    public GameObject eraContainer3UpgradesPrefab;
    public GameObject eraContainer4UpgradesPrefab;
    public GameObject eraContainer5UpgradesPrefab;
    public GameObject eraContainer6UpgradesPrefab;
    public GameObject eraContainersParent;
    public ScrollRect scrollRect;
    public GameObject safe;

    public GameObject GetEraContainer(int era)
    {
        // Only eras 3 to 6 have a prefab; any other era throws instead of returning null.
        switch (era)
        {
            case 3:
                return eraContainer3UpgradesPrefab;
            case 4:
                return eraContainer4UpgradesPrefab;
            case 5:
                return eraContainer5UpgradesPrefab;
            case 6:
                return eraContainer6UpgradesPrefab;
            default:
                throw new Exception("Correct era container was not found.");
        }
    }
}
