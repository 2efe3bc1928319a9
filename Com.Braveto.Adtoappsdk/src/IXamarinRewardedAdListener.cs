/*
 * Managed view of a Java rewarded-ad callback interface: three callbacks take one Java string and
 * the completion callback takes three, each mapped to a C# string parameter. Java reaches a C#
 * implementation through the handler that the invoker named in each connector returns.
 */
using System;
using Android.Runtime;


namespace Com.Braveto.Adtoappsdk {


	/// <summary>
	/// <para>Interface of the XamarinRewardedAdListener</para>
	/// </summary>
	/// <remarks>
	///  <para>Interface of the XamarinRewardedAdListener</para>
	/// </remarks>
	[Register ("com/braveto/adtoappsdk/XamarinRewardedAdListener", "", "Com.Braveto.Adtoappsdk.IXamarinRewardedAdListenerInvoker")]
	public interface IXamarinRewardedAdListener : IJavaObject {

		[Register ("onFirstRewardedLoad", "(Ljava/lang/String;)V", "GetOnFirstRewardedLoad_Ljava_lang_String_Handler:Com.Braveto.Adtoappsdk.IXamarinRewardedAdListenerInvoker, AdToAppBindings")]
		void OnFirstRewardedLoad (string p0);
		/// <summary>
		/// This is the only callback with three arguments: its signature and its connector suffix
		/// both spell out three strings and must stay in step with the parameter list.
		/// </summary>
		[Register ("onRewardedCompleted", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "GetOnRewardedCompleted_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler:Com.Braveto.Adtoappsdk.IXamarinRewardedAdListenerInvoker, AdToAppBindings")]
		void OnRewardedCompleted (string p0, string p1, string p2);
		[Register ("onRewardedDismissed", "(Ljava/lang/String;)V", "GetOnRewardedDismissed_Ljava_lang_String_Handler:Com.Braveto.Adtoappsdk.IXamarinRewardedAdListenerInvoker, AdToAppBindings")]
		void OnRewardedDismissed (string p0);
		[Register ("onRewardedStarted", "(Ljava/lang/String;)V", "GetOnRewardedStarted_Ljava_lang_String_Handler:Com.Braveto.Adtoappsdk.IXamarinRewardedAdListenerInvoker, AdToAppBindings")]
		void OnRewardedStarted (string p0);
	}
}
