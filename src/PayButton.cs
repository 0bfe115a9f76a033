/*
 * Keeps a Unity button enabled only while the player can afford its price in money or crystals.
 * SetTypeAndPrice subscribes it to that currency's amount-changed event, while
 * UpdateSetInteractable polls on a timer instead. Each recheck also refreshes a QuickButtons on
 * the parent.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PayButton : MonoBehaviour, IPointerDownHandler
{
    [HideInInspector] public ulong price;

    private PayButtonType type;
    private Button button;

    public Button Button
    {
        get
        {
            if (button == null)
            {
                button = GetComponent<Button>();
            }
            return button;
        }
    }

    public void SetTypeAndPrice(PayButtonType type, long price)
    {
        // Unsubscribe using the old type before it changes, so only the current currency's event
        // stays attached.
        EventManager.RemoveListener(this.type == PayButtonType.Money ? "moneyAmountChanged"
            : "crystalsAmountChanged", SetInteractable);
        this.type = type;
        // A negative price makes this throw OverflowException, leaving the listener removed.
        this.price = System.Convert.ToUInt64(price);

        SetInteractable();
        EventManager.AddListener(this.type == PayButtonType.Money ? "moneyAmountChanged"
            : "crystalsAmountChanged", SetInteractable);
    }

    public IEnumerator UpdateSetInteractable(PayButtonType type, float time)
    {
        this.type = type;
        // A destroyed Unity object tests false, so polling stops once this button is destroyed.
        while (this)
        {
            SetInteractable();
            yield return new WaitForSeconds(time);
        }
    }

    public void SetInteractable()
    {
        Button.interactable = type == PayButtonType.Money ? Player.HasEnoughMoney((Big_Integer)price) :
            Player.HasEnoughCrystals(System.Convert.ToInt64(price));

        QuickButtons quickButtons = transform.parent.GetComponent<QuickButtons>();
        if (quickButtons != null)
        {
            quickButtons.UpdateButtons(false);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if(type == PayButtonType.Crystals && !Button.interactable)
        {
            Singleton<BuyingCrystalsPanel>.Instance.Show();
        }
    }

    private void OnDestroy()
    {
        // Uses the current type, which matches the event SetTypeAndPrice last subscribed.
        EventManager.RemoveListener(this.type == PayButtonType.Money ? "moneyAmountChanged"
            : "crystalsAmountChanged", SetInteractable);
    }
}
