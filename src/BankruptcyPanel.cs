/*
 * Shows the bankruptcy panel through PanelManager, then wires the panel's "New game" button to
 * start the Bankruptcy NewGame coroutine and its "Close" button to close that panel.
 */
using DG.Tweening;
using DG.Tweening.Core;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BankruptcyPanel : Singleton<BankruptcyPanel>
{
    public void Show()
    {
        Singleton<PanelManager>.Instance.ShowPanel(gameObject, "Upadłość", Background.Large, Panel.Bankruptcy, true, Direction.Left, panel => {
            panel.transform.Find("New game").GetComponent<Button>().onClick.AddListener(bad);
            panel.transform.Find("Close").GetComponent<Button>().onClick.AddListener(() => { Singleton<PanelManager>.Instance.TryToClosePanel(Panel.Bankruptcy); });
        }, null, null, null, null, false, false, false, true);
    }

    private void bad()
    {
        // The coroutine runs on this component, so it stops if this object is disabled or
        // destroyed.
        StartCoroutine(Singleton<Bankruptcy>.Instance.NewGame());
    }
}
