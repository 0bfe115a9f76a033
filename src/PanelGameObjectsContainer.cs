/*
 * Bundles three GameObject references; a default instance holds all nulls.
 */
using UnityEngine;

public struct PanelGameObjectsContainer {
    public GameObject backgroundBehindPanel;
    public GameObject panelBackground;
    public GameObject panel;
}
