// Stand-in for Unity IAP (UnityEngine.Purchasing), the billing SDK. It answers unpaid: Initialize
// hands the listener a controller with one Product per added id, InitiatePurchase ends in
// OnPurchaseFailed, and RestoreTransactions restores nothing. Only a test's own call to the
// listener's ProcessPurchase makes a purchase go through.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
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

	public interface IStoreExtension { }

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);

		void RegisterPurchaseDeferredListener(Action<Product> callback);
	}

	public enum ProductType { Consumable, NonConsumable, Subscription }

	public enum PurchaseProcessingResult { Complete, Pending }

	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public enum FakeStoreUIMode { Default, StandardUser, DeveloperUser }

	public static class GooglePlay
	{
		public const string Name = "GooglePlay";
	}

	public class ProductDefinition
	{
		public string id { get; internal set; }
	}

	public class Product
	{
		public ProductDefinition definition { get; internal set; }

		public string receipt { get; internal set; }
	}

	public class ProductCollection
	{
		public Product[] all { get; internal set; }
	}

	public class PurchaseEventArgs
	{
		public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }

		public Product purchasedProduct { get; private set; }
	}

	/// <summary>Store-specific ids of a product.</summary>
	public class IDs : IEnumerable<string>
	{
		readonly List<string> ids = new List<string>();

		/// <summary>
		/// The store names are ignored and only the id is kept, whereas Unity IAP's IDs maps each
		/// store name to its own id.
		/// </summary>
		public void Add(string id, params string[] stores) { ids.Add(id); }

		public IEnumerator<string> GetEnumerator() { return ids.GetEnumerator(); }

		IEnumerator IEnumerable.GetEnumerator() { return ids.GetEnumerator(); }
	}

	public class StandardPurchasingModule
	{
		static StandardPurchasingModule instance;

		public static StandardPurchasingModule Instance() { return instance ?? (instance = new StandardPurchasingModule()); }

		public FakeStoreUIMode useFakeStoreUIMode { get; set; }
	}

	public class ConfigurationBuilder
	{
		internal List<Product> products = new List<Product>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule first) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			// The product type and store ids are dropped here.
			products.Add(new Product { definition = new ProductDefinition { id = id }, receipt = string.Empty });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new Store { listener = listener, products = new ProductCollection { all = builder.products.ToArray() } };
			// OnInitialized is called right away, inside Initialize, while Unity IAP reports
			// initialization later and asynchronously.
			listener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			internal IStoreListener listener;

			public ProductCollection products { get; internal set; }

			public void InitiatePurchase(Product product)
			{
				Debug.Log("[store] " + product.definition.id + ": not paid");
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}

			public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }

			public void RestoreTransactions(Action<bool> callback) { callback(true); }

			public void RegisterPurchaseDeferredListener(Action<Product> callback) { }
		}
	}
}
