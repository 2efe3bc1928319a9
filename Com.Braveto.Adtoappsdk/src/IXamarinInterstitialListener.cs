/*
 * Managed view of a Java interstitial callback interface, bound the same way as the banner
 * listener, except that every callback here receives two Java strings, which arrive as the C#
 * strings p0 and p1. The invoker type named in the interface's Register attribute supplies one
 * handler per method, found through each connector name.
 */
using System;
using Android.Runtime;


namespace Com.Braveto.Adtoappsdk {


	/// <summary>
	/// <para>Interface of the XamarinInterstitialListener</para>
	/// </summary>
	/// <remarks>
	///  <para>Interface of the XamarinInterstitialListener</para>
	/// </remarks>
	[Register ("com/braveto/adtoappsdk/XamarinInterstitialListener", "", "Com.Braveto.Adtoappsdk.IXamarinInterstitialListenerInvoker")]
	public interface IXamarinInterstitialListener : IJavaObject {

		/// <summary>
		/// The JNI signature lists two java.lang.String parameters and a void return, and the
		/// connector name repeats it, so changing the parameters means changing the signature, the
		/// connector and the invoker handler together.
		/// </summary>
		[Register ("onFirstInterstitialLoad", "(Ljava/lang/String;Ljava/lang/String;)V", "GetOnFirstInterstitialLoad_Ljava_lang_String_Ljava_lang_String_Handler:Com.Braveto.Adtoappsdk.IXamarinInterstitialListenerInvoker, AdToAppBindings")]
		void OnFirstInterstitialLoad (string p0, string p1);
		[Register ("onInterstitialClicked", "(Ljava/lang/String;Ljava/lang/String;)V", "GetOnInterstitialClicked_Ljava_lang_String_Ljava_lang_String_Handler:Com.Braveto.Adtoappsdk.IXamarinInterstitialListenerInvoker, AdToAppBindings")]
		void OnInterstitialClicked (string p0, string p1);
		[Register ("onInterstitialClosed", "(Ljava/lang/String;Ljava/lang/String;)V", "GetOnInterstitialClosed_Ljava_lang_String_Ljava_lang_String_Handler:Com.Braveto.Adtoappsdk.IXamarinInterstitialListenerInvoker, AdToAppBindings")]
		void OnInterstitialClosed (string p0, string p1);
		[Register ("onInterstitialStarted", "(Ljava/lang/String;Ljava/lang/String;)V", "GetOnInterstitialStarted_Ljava_lang_String_Ljava_lang_String_Handler:Com.Braveto.Adtoappsdk.IXamarinInterstitialListenerInvoker, AdToAppBindings")]
		void OnInterstitialStarted (string p0, string p1);
	}
}
