/*
 * Holds an era label and its quick-upgrade UI entries, with no behaviour of its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class EraContainerUI : MonoBehaviour
{
    public TMPro.TextMeshProUGUI era;
    public List<QuickUpgradeUI> upgrades;
}
