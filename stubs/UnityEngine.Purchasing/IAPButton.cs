// Stand-in for Unity IAP's codeless purchase button (UnityEngine.Purchasing). There is no store here: a click on
// the Button of the button's GameObject starts a purchase of productId, and every purchase fails as unpaid.
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.Purchasing
{
	public class IAPButton : MonoBehaviour
	{
		public class OnPurchaseCompletedEvent : UnityEvent<Product>
		{
		}

		public class OnPurchaseFailedEvent : UnityEvent<Product, PurchaseFailureReason>
		{
		}

		public string productId;

		public OnPurchaseCompletedEvent onPurchaseComplete = new OnPurchaseCompletedEvent();

		public OnPurchaseFailedEvent onPurchaseFailed = new OnPurchaseFailedEvent();

		private void Start()
		{
			Button button = GetComponent<Button>();
			if (button != null)
			{
				button.onClick.AddListener(PurchaseProduct);
			}
		}

		private void PurchaseProduct()
		{
			Debug.Log("Purchase of " + productId + " failed: not paid");
			onPurchaseFailed.Invoke(new Product(new ProductDefinition(productId)), PurchaseFailureReason.PaymentDeclined);
		}
	}
}
