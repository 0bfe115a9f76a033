using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

/// <summary>
/// Holds only public scene references, which Unity serializes so each one is assigned in the
/// Inspector; the class has no methods, so other code must read and update these fields.
/// </summary>
public class ScientistsPanelUI : MonoBehaviour
{
    public TextMeshProUGUI numberOfScientists;
    public TextMeshProUGUI speed;
    public Slider creationOfPointsProgress;

    public TextMeshProUGUI unlockingCar;
    public Slider unlockingCarProgress;
    public TextMeshProUGUI pointsLeftToUnlockCar;
    public GameObject backgroundCar;
    public Image car;

    public TextMeshProUGUI maxOfflineTime;
    public Button buyBoxes;
    public TextMeshProUGUI pointsAdded;
    public CanvasGroup pointsAddingAnimation;

    /// <summary>
    /// The Header attribute only labels the fields below it in the Inspector and does not change
    /// runtime behavior.
    /// </summary>
    [Header("Buttons")]
    public Button hireScientist;
    public TextMeshProUGUI hireScientistPrice;
    public Button reduceTime;
    public TextMeshProUGUI reduceTimePrice;
    public Button productionPanel;
}
