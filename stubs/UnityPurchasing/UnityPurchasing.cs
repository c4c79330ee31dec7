// Stand-in for Unity IAP (UnityEngine.Purchasing): only the calls StoreManager makes. It is not a
// store: no product has a price and every purchase is declined, unless a test's own call to
// StandInStore.SetProduct gives a product a price and makes its purchases paid.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable
	}

	public enum PurchaseProcessingResult
	{
		Complete,
		Pending
	}

	public enum PurchaseFailureReason
	{
		PaymentDeclined
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable
	}

	public interface IPurchasingModule
	{
	}

	public interface IExtensionProvider
	{
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase (string productId);
	}

	public interface IStoreListener
	{
		void OnInitialized (IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed (InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs e);
		void OnPurchaseFailed (Product i, PurchaseFailureReason p);
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance ()
		{
			return new StandardPurchasingModule ();
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<string> productIds = new List<string> ();

		public static ConfigurationBuilder Instance (IPurchasingModule first, params IPurchasingModule[] rest)
		{
			return new ConfigurationBuilder ();
		}

		public ConfigurationBuilder AddProduct (string id, ProductType type)
		{
			productIds.Add (id);
			return this;
		}
	}

	public class ProductDefinition
	{
		public string id { get; private set; }

		internal ProductDefinition (string id)
		{
			this.id = id;
		}
	}

	public class ProductMetadata
	{
		readonly string productId;

		internal ProductMetadata (string productId)
		{
			this.productId = productId;
		}

		// Read from the stand-in's table on every call: null while the product has no price.
		public string localizedPriceString
		{
			get { return StandInStore.Price (productId); }
		}
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }

		internal Product (string id)
		{
			definition = new ProductDefinition (id);
			metadata = new ProductMetadata (id);
		}
	}

	public class ProductCollection
	{
		readonly Dictionary<string, Product> byId = new Dictionary<string, Product> ();

		internal ProductCollection (IEnumerable<string> ids)
		{
			foreach (string id in ids)
				byId [id] = new Product (id);
		}

		public Product WithID (string id)
		{
			Product product;
			return byId.TryGetValue (id, out product) ? product : null;
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }

		internal PurchaseEventArgs (Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}
	}

	public static class UnityPurchasing
	{
		// The stand-in store is always reached: it answers OnInitialized at once.
		public static void Initialize (IStoreListener listener, ConfigurationBuilder builder)
		{
			Debug.Log ("UnityPurchasing: initialized with " + string.Join (", ", builder.productIds));
			listener.OnInitialized (new StandInStoreController (listener, builder.productIds), new StandInExtensions ());
		}
	}

	class StandInExtensions : IExtensionProvider
	{
	}

	class StandInStoreController : IStoreController
	{
		readonly IStoreListener listener;

		public ProductCollection products { get; private set; }

		public StandInStoreController (IStoreListener listener, IEnumerable<string> ids)
		{
			this.listener = listener;
			products = new ProductCollection (ids);
		}

		public void InitiatePurchase (string productId)
		{
			Product product = products.WithID (productId);
			if (!StandInStore.Paid (productId))
			{
				EngineHost.Emit ("Store: purchase of " + productId + " declined");
				listener.OnPurchaseFailed (product, PurchaseFailureReason.PaymentDeclined);
				return;
			}
			EngineHost.Emit ("Store: purchase of " + productId + " paid");
			listener.ProcessPurchase (new PurchaseEventArgs (product));
		}
	}

	/// <summary>
	/// Test hook of the billing stand-in. Only a test's own call may use it; the game and the host
	/// never do, so outside a test no product has a price and no purchase is paid.
	/// </summary>
	public static class StandInStore
	{
		static readonly Dictionary<string, KeyValuePair<string, bool>> products = new Dictionary<string, KeyValuePair<string, bool>> ();

		// Gives the product a localized price string (null: none) and says whether its purchases are paid.
		public static void SetProduct (string productId, string price, bool paid)
		{
			products [productId] = new KeyValuePair<string, bool> (price, paid);
		}

		// Back to the default: no price, every purchase declined.
		public static void Clear ()
		{
			products.Clear ();
		}

		internal static string Price (string productId)
		{
			KeyValuePair<string, bool> product;
			return products.TryGetValue (productId, out product) ? product.Key : null;
		}

		internal static bool Paid (string productId)
		{
			KeyValuePair<string, bool> product;
			return products.TryGetValue (productId, out product) && product.Value;
		}
	}
}
