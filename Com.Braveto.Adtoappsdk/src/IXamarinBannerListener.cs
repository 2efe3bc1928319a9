/*
 * Managed view of a Java banner callback interface: each Register attribute links a method to its
 * Java name, its JNI signature and a handler getter on the invoker type, and Java calls a C#
 * implementation through that handler.
 */
using Android.Runtime;


namespace Com.Braveto.Adtoappsdk {
	/// <summary>
	/// <para>Interface of the XamarinBannerListener</para>
	/// </summary>
	/// <remarks>
	///  <para>Interface of the XamarinBannerListener</para>
	/// </remarks>
	[Register ("com/braveto/adtoappsdk/XamarinBannerListener", "", "Com.Braveto.Adtoappsdk.IXamarinBannerListenerInvoker")]
	public interface IXamarinBannerListener : IJavaObject {

		/// <summary>
		/// The signature "()V" means no arguments and a void return, so the banner callbacks carry
		/// no data and only signal an event.
		/// </summary>
		[Register ("onBannerClicked", "()V", "GetOnBannerClickedHandler:Com.Braveto.Adtoappsdk.IXamarinBannerListenerInvoker, AdToAppBindings")]
		void OnBannerClicked ();
		[Register ("onBannerFailedToLoad", "()V", "GetOnBannerFailedToLoadHandler:Com.Braveto.Adtoappsdk.IXamarinBannerListenerInvoker, AdToAppBindings")]
		void OnBannerFailedToLoad ();
		[Register ("onBannerLoad", "()V", "GetOnBannerLoadHandler:Com.Braveto.Adtoappsdk.IXamarinBannerListenerInvoker, AdToAppBindings")]
		void OnBannerLoad ();
	}
}
