// Stand-in for Unity IAP (see README), a billing service: the store lists the products it was given and answers every purchase as unpaid.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine.Purchasing
{
	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			if (products.All(p => p.id != id))
				products.Add(new ProductDefinition(id, type));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		static PurchasingManager manager;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			manager = new PurchasingManager(listener, builder.products.Select(d => new Product(d)).ToArray());
			listener.OnInitialized(manager, manager);
		}

		/// <summary>
		/// For tests only (nothing in the game calls it): the store reports a paid purchase of the
		/// product to the listener, with a receipt naming the given store.
		/// </summary>
		public static PurchaseProcessingResult ApprovePurchaseForTest(string productId, string transactionID, string store)
		{
			Product product = manager.products.WithID(productId);
			product.transactionID = transactionID;
			product.receipt = JsonConvert.SerializeObject(new Dictionary<string, object> { { "Store", store }, { "TransactionID", transactionID }, { "Payload", "" } });
			manager.pending.Add(product);
			PurchaseProcessingResult result = manager.listener.ProcessPurchase(new PurchaseEventArgs(product));
			if (result == PurchaseProcessingResult.Complete)
				manager.ConfirmPendingPurchase(product);
			return result;
		}
	}

	class PurchasingManager : IStoreController, IExtensionProvider
	{
		internal readonly IStoreListener listener;
		internal readonly List<Product> pending = new List<Product>();

		public ProductCollection products { get; }

		internal PurchasingManager(IStoreListener listener, Product[] products)
		{
			this.listener = listener;
			this.products = new ProductCollection(products);
		}

		/// <summary>
		/// No payment is ever made here: the purchase fails as declined.
		/// </summary>
		public void InitiatePurchase(Product product, string payload)
		{
			listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
		}

		public void ConfirmPendingPurchase(Product product)
		{
			pending.Remove(product);
		}
	}
}
