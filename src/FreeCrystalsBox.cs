/*
 * Runs a free-crystal box: after a five-minute countdown its button becomes clickable and awards
 * five crystals. Reset disables the button and starts the UpdateTimeLeft coroutine. When the
 * countdown ends, the coroutine enables the button and starts a self-repeating tween loop. Collect
 * awards the crystals, restarts the countdown and clears isAnimationStart so the tween loop ends.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FreeCrystalsBox : MonoBehaviour
{
    [SerializeField]
    private Button button;

    [SerializeField]
    private TMPro.TextMeshProUGUI timeLeft;

    [SerializeField]
    private GameObject timeContainer;

    private DateTime nextFreeCrystalDateTime;
    private const int numberOfCrystals = 5;
    private const float firstMaxScale = 5f;
    private const float secondMaxScale = 0.7f;
    private const float delay = 1f;
    private readonly Vector3 offset = new Vector3(0f, 10f);
    private readonly Vector2 positionOffset = new Vector2(600f, 0f);
    private readonly WaitForSeconds oneSecond = new WaitForSeconds(delay);
    private bool isEligible;
    private bool isAnimationStart;

    private void Reset()
    {
        button.interactable = false;

        StartCoroutine(UpdateTimeLeft());
    }

    public void Collect()
    {
        Player.AddCrystals(numberOfCrystals, AnalyticsEvents.SourceOfCrystalEarnings.Box);
        EarningsAnimatorManager.Instance.PlayCurrencyEarnAnimation(
            numberOfCrystals,
            PositionsConverter.GetMousePosition(), 
            CurrencyAnimType.Crystals,
            CanvasType.AboveUI);

        isEligible = true;
        
        Reset();
        
        StopBoxAnimation();
    }

    private void Start()
    {
        if (CameraSettings.Instance.IsScreenAspectLow())
        {
            // On low-aspect screens the button is shifted 600 units right of its scene position.
            button.GetComponent<RectTransform>().anchoredPosition += positionOffset;
        }
        
        Reset();
    }

    private void StartBoxAnimation()
    {
        isAnimationStart = true;

        BoxAnimation();
    }

    private void BoxAnimation()
    {
        if (isAnimationStart == false)
        {
            return;
        }

        // Two yoyo loops shrink the box to 0.7 and back over two seconds; OnComplete calls
        // BoxAnimation again, which repeats only while isAnimationStart holds.
        button.transform.DOScale(new Vector3(secondMaxScale, secondMaxScale), delay)
            .SetLoops(2, LoopType.Yoyo)
            .OnComplete(BoxAnimation)
            .SetEase(Ease.Linear);

        // Moves up 10 units and back in step with the scale, so each cycle ends where it began.
        button.transform.DOBlendableLocalMoveBy(offset, delay, false)
            .SetLoops(2, LoopType.Yoyo)
            .SetEase(Ease.Linear);
    }

    private void StopBoxAnimation()
    {
        // The running tween still finishes its cycle; only its OnComplete stops rescheduling.
        isAnimationStart = false;
    }

    private IEnumerator UpdateTimeLeft()
    {
        // isEligible is set by Collect and never cleared, so every later countdown starts one
        // second late.
        if (isEligible)
        {
            yield return oneSecond;
        }

        yield return null;

        // After starting the game first of all the container of the timer should be active for can get the right value
        timeContainer.SetActive(true);
        
        // The deadline lives only in this field, so restarting the scene restarts the full five
        // minutes.
        nextFreeCrystalDateTime = Player.DateTimeUtcNow().AddMinutes(5);

        while (nextFreeCrystalDateTime > Player.DateTimeUtcNow())
        {
            // With 4:30 left, 270 seconds are formatted; the text refreshes once a second.
            timeLeft.text = DisplayedLeftTime.WithoutSquareBracketsOnlyMinutesAndSeconds((float) (nextFreeCrystalDateTime - Player.DateTimeUtcNow()).TotalSeconds);
            
            yield return oneSecond;
        }
        
        timeLeft.text = string.Empty;
        button.interactable = true;
        timeContainer.SetActive(false);

        StartBoxAnimation();
    }
}
