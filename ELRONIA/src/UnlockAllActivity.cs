/*
 * Purchase and restore screen for the unlock-everything product. The caller's "iapTarget" extra
 * sets the mode: "restore" hides the buy UI and reads existing purchases, and any other value is
 * the product ID to buy. OnCreate shows a progress HUD and connects to billing on a pool thread.
 * Once connected, handlers are attached and either the purchase list is read or GetInventory fills
 * in the price and enables the buy button. Success sets Global.SetUnlockAllUnlocked and finishes
 * with Result.Ok. OnActivityResult forwards results to the billing handler so purchase events can
 * fire.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;

using Xamarin.InAppBilling;
using Xamarin.InAppBilling.Utilities;

using AndroidHUD;

namespace ELRONIA
{
	[Activity(Label="NORNELIO", ScreenOrientation=ScreenOrientation.Portrait)]
	public class UnlockAllActivity : Activity
	{
		#region BillingResult response codes
		const int BILLING_RESPONSE_RESULT_OK = 0;
		const int BILLING_RESPONSE_RESULT_USER_CANCELED = 1;
		const int BILLING_RESPONSE_RESULT_BILLING_UNAVAILABLE = 3;
		const int BILLING_RESPONSE_RESULT_ITEM_UNAVAILABLE = 4;
		const int BILLING_RESPONSE_RESULT_DEVELOPER_ERROR =5;
		const int BILLING_RESPONSE_RESULT_ERROR = 6;
		const int BILLING_RESPONSE_RESULT_ITEM_ALREADY_OWNED = 7;
		const int BILLING_RESPONSE_RESULT_ITEM_NOT_OWNED = 8;
		#endregion

		string _iapTarget = String.Empty;
		
		InAppBillingServiceConnection _serviceConnection;
		IList<Product> _products;
		Product _product;

		RelativeLayout _titleRow;
		ImageButton _closeButton;
		
		ImageView _unlockallBody;
		Button _unlockallButton;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			// Window features must be requested before SetContentView.
			base.RequestWindowFeature(WindowFeatures.NoTitle);  //The title bar will not be displayed.

			SetContentView (Resource.Layout.UnlockAllLayout);
			Window.SetFlags(WindowManagerFlags.Fullscreen, WindowManagerFlags.Fullscreen);
			RequestedOrientation = ScreenOrientation.Portrait;
			
			if (Intent.Extras != null){
				_iapTarget = Intent.Extras.GetString( "iapTarget", string.Empty );
			}
			// A missing extra leaves _iapTarget empty and closes the screen before the HUD or the
			// billing connection start.
			if( _iapTarget == string.Empty ){
				Finish();
				return;
			}

			_closeButton = FindViewById<ImageButton>(Resource.Id.closeButton);
			_closeButton.Click += delegate {
				Finish();
			};
			
			AndHUD.Shared.Show( this );

			_titleRow = FindViewById<RelativeLayout>(Resource.Id.titleRow);
			_unlockallBody = FindViewById<ImageView>(Resource.Id.unlockallBody);
			_unlockallButton = FindViewById<Button>(Resource.Id.unlockAllButton);

			if( _iapTarget == "restore" ){
			
				// Restore mode hides the buy UI; the HUD stays until the restore results are
				// shown.
				_titleRow.Visibility = ViewStates.Gone;
				_unlockallBody.Visibility = ViewStates.Gone;
				_unlockallButton.Visibility = ViewStates.Gone;
				
			}else{

				_unlockallButton.Click += ( object sender, EventArgs e ) => {
					// Clicks do nothing until GetInventory has found a product whose ID matches
					// _iapTarget.
					if( _product != null ){
						_serviceConnection.BillingHandler.BuyProduct(_product);
					}
				};
		
				// Disabled and faded until a matching product with a price is found.
				_unlockallButton.Enabled = false;
				_unlockallButton.Alpha = 0.2f;

			}

			// Start the setup in a background thread (don't lag the UI thread)
			ThreadPool.QueueUserWorkItem(delegate(object state) {

				#region Implementation
				
                // Builds the key passed to the service connection from the four parts in the given
                // index order.
                string key = Security.Unify(
                        new[] {"YOUR_PUBLIC_KEY_PART_1",
                                "YOUR_PUBLIC_KEY_PART_2",
                                "YOUR_PUBLIC_KEY_PART_3",
                                "YOUR_PUBLIC_KEY_PART_4"} , 
                        new[] { 0, 1, 2, 3 });
                
                _serviceConnection = new InAppBillingServiceConnection(this, key);

				_serviceConnection.OnConnected += () =>
				{
					System.Console.WriteLine("OnConnected");

					// These handlers are attached only once connected, because BillingHandler is
					// used through the live connection.
					_serviceConnection.BillingHandler.OnGetProductsError += (int responseCode, global::Android.OS.Bundle ownedItems) => {
						Global.DisplayAlert( this, "Error", "Error downloading product list from the GooglePlay Store." );
						System.Console.WriteLine("Error getting products");
					};
					
					_serviceConnection.BillingHandler.OnInvalidOwnedItemsBundleReturned += (Android.OS.Bundle ownedItems) => {
						Global.DisplayAlert( this, "Error", "Error downloading product list from the GooglePlay Store." );
						System.Console.WriteLine("Invalid owned items bundle returned");
					};

					_serviceConnection.BillingHandler.OnProductPurchasedError += (int responseCode, string sku) => {
						// An already-owned reply counts as success only for the product this
						// screen targets: the flag is set and the screen closes with Ok. Any other
						// error only shows an alert.
						if( responseCode == BILLING_RESPONSE_RESULT_ITEM_ALREADY_OWNED && sku == _iapTarget ){
							Global.DisplayAlert( this, "Success", "You already owned this product." );
							Global.SetUnlockAllUnlocked( true );
							SetResult(Android.App.Result.Ok);
							Finish();
						}else{
							Global.DisplayAlert( this, "Error", "Error purchasing item." );
						}
						System.Console.WriteLine("Error purchasing item {0}", sku);
					};
						
					_serviceConnection.BillingHandler.OnPurchaseConsumed += (string token) => {
						System.Console.WriteLine("Consumed product: " + token);
					};

					_serviceConnection.BillingHandler.OnPurchaseConsumedError += (int responseCode, string token) => {
						System.Console.WriteLine("Error consuming previous purchase");
					};
						
					_serviceConnection.BillingHandler.InAppBillingProcesingError += (string message) => {
						System.Console.WriteLine("In app billing processing error {0}", message);
					};
					
					_serviceConnection.BillingHandler.OnProductPurchased += (int response, Purchase purchase, string purchaseData, string purchaseSignature) => {
						System.Console.WriteLine("OnProductPurchaseCompleted");
						// The unlock flag is set only when the purchased ID equals _iapTarget, but
						// the screen finishes with Ok either way.
						if( purchase.ProductId == _iapTarget ){
							Global.SetUnlockAllUnlocked( true );
						}
						SetResult(Android.App.Result.Ok);
						Finish();
					};

					if( _iapTarget == "restore" ){

						// Runs on the connection callback thread; all UI work below goes through
						// RunOnUiThread.
						IList<Purchase> purchases = _serviceConnection.BillingHandler.GetPurchases( ItemType.Product );
						this.RunOnUiThread(delegate{
							
							AndHUD.Shared.Dismiss();

							// With no purchases, the user only sees a message and the screen
							// closes without a result.
							if( purchases.Count == 0 ){
								AlertDialog.Builder emptyAlert = new AlertDialog.Builder(this);
								emptyAlert.SetMessage("No purchases found to restore.");
								emptyAlert.SetNeutralButton("Ok", delegate{ Finish(); } );
								emptyAlert.Show();
								return;
							}
							
							foreach( var purchase in purchases ){
								// Either known product ID with PurchaseState 0 sets the unlock
								// flag. Other purchases are counted in the message but change
								// nothing.
								if( purchase.ProductId == "overlay" && purchase.PurchaseState == 0 ){
									Global.SetUnlockAllUnlocked( true );
								}
								else if( purchase.ProductId == "unlockall" && purchase.PurchaseState == 0 ){
									Global.SetUnlockAllUnlocked( true );
								}
							}
							
							AlertDialog.Builder alert = new AlertDialog.Builder(this);
							// One purchase reads "Restored 1 purchase."; two read "Restored 2
							// purchases."
							alert.SetMessage("Restored " + purchases.Count + " purchase" + ((purchases.Count==1)?String.Empty:"s") + ".");
							alert.SetNeutralButton("Ok", delegate{
									SetResult(Android.App.Result.Ok);
									Finish();
								});
							alert.Show();
							
						});
						
					}else{

						GetInventory();
					}

				};
				
				// After a disconnect, the buy button returns to its disabled, faded state.
				_serviceConnection.OnDisconnected += () =>
				{
					System.Console.WriteLine("OnDisconnected");
					RunOnUiThread(()=>{
						_unlockallButton.Alpha = 0.2f;
						_unlockallButton.Enabled = false;
					});
				};
				
				_serviceConnection.OnInAppBillingError += (error, message) => {
					System.Console.WriteLine("OnInAppBillingError");
					AlertDialog.Builder alert = new AlertDialog.Builder(this);
					alert.SetTitle("Error");
					alert.SetMessage(message);
					alert.SetNeutralButton("Ok", delegate{} );
					alert.Show();
				};
				
				// Connect is called only after all connection handlers are attached, so
				// OnConnected cannot fire before its handler exists.
				_serviceConnection.Connect();
				
				#endregion
                
            });

		}
		
		/// <summary>
		/// Queries both product IDs. A null result shows an error alert. Otherwise the product
		/// whose ID equals _iapTarget is kept (the last match wins), and the button is enabled with
		/// its price. If no ID matches, the button stays disabled.
		/// </summary>
		async Task GetInventory()
		{
			if( _serviceConnection != null ){
				var products = await _serviceConnection.BillingHandler.QueryInventoryAsync(new List<string>{ "overlay", "unlockall" }, ItemType.Product);
				_products = products;

				if( _products == null ){
					RunOnUiThread(() => {
						AlertDialog.Builder alert = new AlertDialog.Builder(this);
						alert.SetTitle("Error");
						alert.SetMessage("Could not communicate with Google Play store at this time.");
						alert.SetNeutralButton("Ok", delegate{} );
						alert.Show();
				
					});
					return;
				}

				RunOnUiThread(delegate{

					foreach( var product in _products ){
						if( product.ProductId == _iapTarget ){
							_product = product;
						}
					}

					if( _product != null ){
						_unlockallButton.Enabled = true;
						_unlockallButton.Alpha = 1.0f;
						// Price is the formatted price string returned with the store product.
						_unlockallButton.Text = "Tap to 'UNLOCK EVERYTHING' for " + _product.Price;
					}

					AndHUD.Shared.Dismiss();

				});

			}
		}
		
		protected override void OnDestroy ()
		{
			// The connection is null when the screen finished early for a missing "iapTarget".
			if( _serviceConnection != null ){
				_serviceConnection.Disconnect();
			}
			base.OnDestroy ();
		}
		
		protected override void OnActivityResult (int requestCode, Android.App.Result resultCode, Android.Content.Intent data)
		{
			if( _serviceConnection != null){
				// Forwards the purchase flow's result so the billing handler can raise
				// OnProductPurchased or its error events.
				_serviceConnection.BillingHandler.HandleActivityResult( requestCode, resultCode, data );
			}
			
			base.OnActivityResult (requestCode, resultCode, data);
		}
	}
}
