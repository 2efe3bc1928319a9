// Stand-in of the Xamarin.InAppBilling component (service connection, billing handler, products,
// purchases): a store that lists its own catalog, answers unpaid and finds nothing to restore.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Host;
using Android.OS;

namespace Xamarin.InAppBilling
{
	public static class ItemType
	{
		public const string Product = "inapp";
	}

	public enum InAppBillingErrorType { BillingNotSupported, VerificationError, UnknownError }

	public class Product
	{
		public string ProductId { get; set; }
		public string Price { get; set; }
	}

	public class Purchase
	{
		public string ProductId { get; set; }
		public int PurchaseState { get; set; }
		public string PurchaseToken { get; set; }
	}

	public delegate void OnConnectedDelegate ();
	public delegate void OnDisconnectedDelegate ();
	public delegate void OnInAppBillingErrorDelegate (InAppBillingErrorType error, string message);
	public delegate void OnGetProductsErrorDelegate (int responseCode, Bundle ownedItems);
	public delegate void OnInvalidOwnedItemsBundleReturnedDelegate (Bundle ownedItems);
	public delegate void OnProductPurchasedErrorDelegate (int responseCode, string sku);
	public delegate void OnPurchaseConsumedDelegate (string token);
	public delegate void OnPurchaseConsumedErrorDelegate (int responseCode, string token);
	public delegate void InAppBillingProcessingErrorDelegate (string message);
	public delegate void OnProductPurchasedDelegate (int response, Purchase purchase, string purchaseData, string purchaseSignature);

	public class InAppBillingServiceConnection
	{
		readonly string publicKey;

		public InAppBillingServiceConnection (Activity activity, string publicKey)
		{
			this.publicKey = publicKey;
		}

		public event OnConnectedDelegate OnConnected;
		public event OnDisconnectedDelegate OnDisconnected;
		public event OnInAppBillingErrorDelegate OnInAppBillingError;

		public bool Connected { get; private set; }

		public BillingHandler BillingHandler { get; private set; }

		/// <summary>Binds to the store; the connection is reported on the main looper, as Android's service binding does.</summary>
		public void Connect ()
		{
			new Handler ().Post (() => {
				if (string.IsNullOrEmpty (publicKey)) {
					OnInAppBillingError?.Invoke (InAppBillingErrorType.VerificationError, "No public key for the store.");
					return;
				}
				BillingHandler = new BillingHandler ();
				Connected = true;
				OnConnected?.Invoke ();
			});
		}

		public void Disconnect ()
		{
			if (!Connected)
				return;
			Connected = false;
			OnDisconnected?.Invoke ();
		}
	}

	public class BillingHandler
	{
		public const int ResponseOk = 0;
		public const int ResponseError = 6;
		public const int ResponseItemAlreadyOwned = 7;

		/// <summary>The stand-in's own catalog: product id and price.</summary>
		static readonly Dictionary<string, string> catalog = new Dictionary<string, string> {
			{ "overlay", "$0.99" },
			{ "unlockall", "$2.99" },
		};

		/// <summary>Whether the store completes purchases. Only tests set it; the device never pays.</summary>
		public static bool Paid;

		// The account's purchases, kept for the device (its storage root) they were made on.
		static readonly List<Purchase> owned = new List<Purchase> ();
		static string ownedRoot;

		public event OnGetProductsErrorDelegate OnGetProductsError;
		public event OnInvalidOwnedItemsBundleReturnedDelegate OnInvalidOwnedItemsBundleReturned;
		public event OnProductPurchasedErrorDelegate OnProductPurchasedError;
		public event OnPurchaseConsumedDelegate OnPurchaseConsumed;
		public event OnPurchaseConsumedErrorDelegate OnPurchaseConsumedError;
		public event InAppBillingProcessingErrorDelegate InAppBillingProcesingError;
		public event OnProductPurchasedDelegate OnProductPurchased;

		static List<Purchase> Owned {
			get {
				if (ownedRoot != Device.Root) {
					owned.Clear ();
					ownedRoot = Device.Root;
				}
				return owned;
			}
		}

		public Task<IList<Product>> QueryInventoryAsync (IList<string> skuList, string itemType)
		{
			return Task.Run<IList<Product>> (() => skuList
				.Where (catalog.ContainsKey)
				.Select (id => new Product { ProductId = id, Price = catalog [id] })
				.ToList ());
		}

		/// <summary>Starts the purchase flow; its answer comes back on the main looper.</summary>
		public void BuyProduct (Product product)
		{
			new Handler ().Post (() => {
				Purchase purchase = null;
				int response;
				lock (owned) {
					if (!catalog.ContainsKey (product.ProductId) || !Paid)
						response = ResponseError;
					else if (Owned.Any (p => p.ProductId == product.ProductId))
						response = ResponseItemAlreadyOwned;
					else {
						purchase = new Purchase { ProductId = product.ProductId, PurchaseState = 0, PurchaseToken = Guid.NewGuid ().ToString ("N") };
						Owned.Add (purchase);
						response = ResponseOk;
					}
				}
				if (purchase == null) {
					OnProductPurchasedError?.Invoke (response, product.ProductId);
					return;
				}
				var data = "{\"productId\":\"" + purchase.ProductId + "\",\"purchaseState\":0,\"purchaseToken\":\"" + purchase.PurchaseToken + "\"}";
				OnProductPurchased?.Invoke (response, purchase, data, "");
			});
		}

		public IList<Purchase> GetPurchases (string itemType)
		{
			lock (owned)
				return itemType == ItemType.Product ? Owned.ToList () : new List<Purchase> ();
		}

		/// <summary>The stand-in's purchase flow answers without an activity, so no result is its own.</summary>
		public void HandleActivityResult (int requestCode, Result resultCode, Intent data)
		{
		}
	}

	public partial class Resource
	{
		public class String
		{
			public static int library_name;
		}
	}
}

namespace Xamarin.InAppBilling.Utilities
{
	public static class Security
	{
		/// <summary>Joins the parts in the given order.</summary>
		public static string Unify (string [] parts, int [] order)
		{
			return string.Concat (order.Select (i => parts [i]));
		}
	}
}
