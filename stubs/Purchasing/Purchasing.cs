// Stand-in for Unity IAP (UnityEngine.Purchasing), the billing service: no store is reached. Products come
// from the builder; every purchase fails, unpaid, unless a test's own call to StandInStore.ApproveNextPurchase
// lets the next one succeed. The Apple restore answers with nothing restored.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

	public static class StandInStore
	{
		internal static bool bApproveNext;
		public static string Price = "¥120";
		public static void ApproveNextPurchase() { bApproveNext = true; }
	}

	public static class AppleAppStore { public const string Name = "AppleAppStore"; }
	public static class GooglePlay { public const string Name = "GooglePlay"; }

	public class IDs : IEnumerable
	{
		readonly List<KeyValuePair<string, string>> ids = new List<KeyValuePair<string, string>>();
		public void Add(string id, string store) { ids.Add(new KeyValuePair<string, string>(id, store)); }
		public IEnumerator GetEnumerator() { return ids.GetEnumerator(); }
	}

	public interface IPurchasingModule { }
	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public interface IStoreConfiguration { }
	public interface IGooglePlayConfiguration : IStoreConfiguration { void SetPublicKey(string key); }
	class GooglePlayConfiguration : IGooglePlayConfiguration { public void SetPublicKey(string key) { } }

	public class ConfigurationBuilder
	{
		internal readonly List<Product> products = new List<Product>();
		public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }
		public T Configure<T>() where T : IStoreConfiguration { return (T)(object)new GooglePlayConfiguration(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			// storeIDs is ignored here and every product gets StandInStore.Price, whereas Unity
			// IAP keeps the per-store ids and takes the price from the store.
			products.Add(new Product { definition = new ProductDefinition { id = id, type = type }, metadata = new ProductMetadata { localizedPriceString = StandInStore.Price } });
			return this;
		}
	}

	public class ProductDefinition { public string id; public ProductType type; }
	public class ProductMetadata { public string localizedPriceString; }
	public class Product
	{
		public ProductDefinition definition;
		public ProductMetadata metadata;
		public bool availableToPurchase = true;
	}

	public class ProductCollection
	{
		public Product[] all { get; internal set; }
		public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs { public Product purchasedProduct { get; internal set; } }

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreExtension { }
	public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
	public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new Store { listener = listener, products = new ProductCollection { all = builder.products.ToArray() } };
			StandIn.Report("purchase", "store ready: " + string.Join(", ", builder.products.Select(p => p.definition.id)));
			// OnInitialized runs before Initialize returns; Unity IAP initializes asynchronously
			// and calls the listener later.
			listener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			public IStoreListener listener;
			public ProductCollection products { get; set; }

			public void InitiatePurchase(Product product)
			{
				if (StandInStore.bApproveNext) {
					StandInStore.bApproveNext = false;
					StandIn.Report("purchase", product.definition.id + " paid");
					// The ProcessPurchase result is discarded, so Pending changes nothing here; in
					// Unity IAP a Pending purchase stays open until it is confirmed.
					listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
				} else {
					StandIn.Report("purchase", product.definition.id + " failed, unpaid");
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				}
			}

			public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }
			public void RestoreTransactions(Action<bool> callback) { StandIn.Report("purchase", "restore: nothing restored"); callback(true); }
		}
	}
}
