using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Utils;

public class ExpressLinePanelUI : MonoBehaviour
{
    public Button watchAd;
}
