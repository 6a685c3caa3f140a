// Stand-in for Unity IAP (UnityEngine.Purchasing). There is no store here: it holds the products that the game adds
// and answers every purchase unpaid. A purchase completes only where a caller hands a PurchaseEventArgs to the
// listener's ProcessPurchase itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
		NonConsumable,
		Subscription
	}

	public enum PurchaseProcessingResult
	{
		Complete,
		Pending
	}

	public enum PurchaseFailureReason
	{
		PurchasingUnavailable,
		PaymentDeclined,
		Unknown
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable,
		NoProductsAvailable,
		AppNotKnown
	}

	public class ProductDefinition
	{
		public ProductDefinition(string id, ProductType type)
		{
			this.id = id;
			this.type = type;
		}

		public string id { get; }

		public string storeSpecificId => id;

		public ProductType type { get; }
	}

	public class Product
	{
		public Product(ProductDefinition definition)
		{
			this.definition = definition;
		}

		public ProductDefinition definition { get; }

		public bool availableToPurchase => true;
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();

		public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
	}

	public class PurchaseEventArgs
	{
		public PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}

		public Product purchasedProduct { get; }
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);

		void OnInitializeFailed(InitializationFailureReason error);

		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }

		void InitiatePurchase(Product product);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>();
	}

	public interface IAppleExtensions
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
	}

	public class ConfigurationBuilder
	{
		internal readonly ProductCollection products = new ProductCollection();

		public static ConfigurationBuilder Instance(StandardPurchasingModule first) => new ConfigurationBuilder();

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.all.Add(new Product(new ProductDefinition(id, type)));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new Store(listener, builder.products);
			// Calls OnInitialized before returning and never OnInitializeFailed, unlike Unity IAP,
			// where initialising is asynchronous and can fail.
			listener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			readonly IStoreListener listener;

			public Store(IStoreListener listener, ProductCollection products)
			{
				this.listener = listener;
				this.products = products;
			}

			public ProductCollection products { get; }

			/// <summary>
			/// Fails at once with PaymentDeclined and never calls ProcessPurchase, unlike Unity
			/// IAP, which hands the purchase to the store first.
			/// </summary>
			public void InitiatePurchase(Product product) => listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);

			/// <summary>
			/// Only IAppleExtensions casts; any other T throws InvalidCastException here, unlike
			/// Unity IAP, which returns that store's extension.
			/// </summary>
			public T GetExtension<T>() => (T)(object)this;

			// Nothing was paid, so there is nothing to restore.
			public void RestoreTransactions(Action<bool> callback) => callback(true);
		}
	}
}
