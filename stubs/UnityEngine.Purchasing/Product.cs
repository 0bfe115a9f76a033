// Stand-in for Unity IAP's product types (UnityEngine.Purchasing). Only the store stand-in (and test code) makes a Product.
namespace UnityEngine.Purchasing
{
	public class ProductDefinition
	{
		public string id { get; }

		internal ProductDefinition(string id)
		{
			this.id = id;
		}
	}

	public class Product
	{
		public ProductDefinition definition { get; }

		internal Product(ProductDefinition definition)
		{
			this.definition = definition;
		}
	}

	public enum PurchaseFailureReason
	{
		PaymentDeclined
	}
}
