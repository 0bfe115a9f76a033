using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// A class, since PanelManager changes the one it keeps in its list.
/// </summary>
public class PanelContainer
{
	public Panel type;
	public PanelGameObjectsContainer panelGameObjectsContainer;
	public UnityAction<GameObject> refreshPanel;
	public UnityAction<GameObject> refreshInformationInPanel;
	public UnityAction onClosePanel;
	public ScrollRect scrollRect;
	public float verticalNormalizedPosition = 1f;
}
