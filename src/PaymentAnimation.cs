/*
 * Shows a floating label of a money change at the mouse position. The label comes from a pool on
 * the above-UI canvas and is red for payments and green otherwise. A one-shot flag lets a caller
 * suppress just the next Show call.
 */
using UnityEngine;
public class PaymentAnimation : Singleton<PaymentAnimation>
{
    [SerializeField]
    private PaymentAnimationPooledObject _paymentAnimationPrefab;
    private bool skipNext;
    private Color negativeColor = Color.red;
    private Color positiveColor = Color.green;
    public void DoNotShowNextAnimation()
    {
        skipNext = true;
    }
    public void Show(long amount, string Icon, bool isPayment, float offset = 0)
    {
        // The flag is cleared as it is read, so only the first Show after DoNotShowNextAnimation
        // is dropped.
        if (skipNext)
        {
            skipNext = false;
            return;
        }
        var animation = _paymentAnimationPrefab.GetPooledInstance<PaymentAnimationPooledObject>(CanvasType.AboveUI);
        var pos = PositionsConverter.GetMousePosition();
        pos.y += offset;
        animation.transform.position = pos;

        Color color = isPayment ? negativeColor : positiveColor;

        var displayedAmount = DisplayedAmount.GetDisplayedAmount(amount) + Icon;

        animation.SetText(displayedAmount, color);
    }
}
