#pragma warning disable 1591

namespace ELRONIA
{
	
	
	/// <summary>
	///  Resource
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource
	{
		
		/// <summary>
		/// Runs once, before the first use of a static member of Resource itself, such as a call to
		/// UpdateIdValues. The static constructor of a nested class does not start this one, which
		/// is why each nested class makes the same runtime call for itself.
		/// </summary>
		static Resource()
		{
			// The global:: prefix makes the lookup start at the root namespace. Without it, an
			// outer name could be caught by something in scope, such as the nested classes String,
			// Attribute, Color or Boolean declared below, which hide System.String,
			// System.Attribute, Android.Graphics.Color and System.Boolean everywhere inside
			// Resource.
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		/// <summary>
		/// Each line writes into a static field of a library's Resource class: the left side is the
		/// library's field and the right side is the app's constant of the same name. For example,
		/// AndroidHUD's Id.loadingImage receives 2131492949 from Id.loadingImage below. The library
		/// fields must be assignable, not const, for these lines to compile.
		/// </summary>
		public static void UpdateIdValues()
		{
			// The first twelve lines pass on the AndroidHUD attribute ids, ahBarColor through
			// ahTextSize, one for one with the Attribute constants of the same names.
			global::AndroidHUD.Resource.Attribute.ahBarColor = global::ELRONIA.Resource.Attribute.ahBarColor;
			global::AndroidHUD.Resource.Attribute.ahBarLength = global::ELRONIA.Resource.Attribute.ahBarLength;
			global::AndroidHUD.Resource.Attribute.ahBarWidth = global::ELRONIA.Resource.Attribute.ahBarWidth;
			global::AndroidHUD.Resource.Attribute.ahCircleColor = global::ELRONIA.Resource.Attribute.ahCircleColor;
			global::AndroidHUD.Resource.Attribute.ahDelayMillis = global::ELRONIA.Resource.Attribute.ahDelayMillis;
			global::AndroidHUD.Resource.Attribute.ahRadius = global::ELRONIA.Resource.Attribute.ahRadius;
			global::AndroidHUD.Resource.Attribute.ahRimColor = global::ELRONIA.Resource.Attribute.ahRimColor;
			global::AndroidHUD.Resource.Attribute.ahRimWidth = global::ELRONIA.Resource.Attribute.ahRimWidth;
			global::AndroidHUD.Resource.Attribute.ahSpinSpeed = global::ELRONIA.Resource.Attribute.ahSpinSpeed;
			global::AndroidHUD.Resource.Attribute.ahText = global::ELRONIA.Resource.Attribute.ahText;
			global::AndroidHUD.Resource.Attribute.ahTextColor = global::ELRONIA.Resource.Attribute.ahTextColor;
			global::AndroidHUD.Resource.Attribute.ahTextSize = global::ELRONIA.Resource.Attribute.ahTextSize;
			// Four drawables follow: two status icons and two rounded backgrounds. They keep the
			// same names in both classes.
			global::AndroidHUD.Resource.Drawable.ic_errorstatus = global::ELRONIA.Resource.Drawable.ic_errorstatus;
			global::AndroidHUD.Resource.Drawable.ic_successstatus = global::ELRONIA.Resource.Drawable.ic_successstatus;
			global::AndroidHUD.Resource.Drawable.roundedbg = global::ELRONIA.Resource.Drawable.roundedbg;
			global::AndroidHUD.Resource.Drawable.roundedbgdark = global::ELRONIA.Resource.Drawable.roundedbgdark;
			// These four view ids are found by AndroidHUD in its own layouts. The layouts
			// themselves are passed on three lines further down.
			global::AndroidHUD.Resource.Id.loadingImage = global::ELRONIA.Resource.Id.loadingImage;
			global::AndroidHUD.Resource.Id.loadingProgressBar = global::ELRONIA.Resource.Id.loadingProgressBar;
			global::AndroidHUD.Resource.Id.loadingProgressWheel = global::ELRONIA.Resource.Id.loadingProgressWheel;
			global::AndroidHUD.Resource.Id.textViewStatus = global::ELRONIA.Resource.Id.textViewStatus;
			// The loading, loadingimage and loadingprogress layouts get the app's ids, so the
			// library inflates them under the numbers used in this build.
			global::AndroidHUD.Resource.Layout.loading = global::ELRONIA.Resource.Layout.loading;
			global::AndroidHUD.Resource.Layout.loadingimage = global::ELRONIA.Resource.Layout.loadingimage;
			global::AndroidHUD.Resource.Layout.loadingprogress = global::ELRONIA.Resource.Layout.loadingprogress;
			// AndroidHUD's library_name takes String.library_name, 2131099692. Gcm.Client and
			// Xamarin.InAppBilling get the same value on the last two lines.
			global::AndroidHUD.Resource.String.library_name = global::ELRONIA.Resource.String.library_name;
			// Here an int[] reference is handed over, so AndroidHUD's ProgressWheel field and
			// Styleable.ProgressWheel below point at one array object, and a change to one element
			// is seen by both. The twelve index constants that follow take the app's positions
			// into that array.
			global::AndroidHUD.Resource.Styleable.ProgressWheel = global::ELRONIA.Resource.Styleable.ProgressWheel;
			global::AndroidHUD.Resource.Styleable.ProgressWheel_ahBarColor = global::ELRONIA.Resource.Styleable.ProgressWheel_ahBarColor;
			global::AndroidHUD.Resource.Styleable.ProgressWheel_ahBarLength = global::ELRONIA.Resource.Styleable.ProgressWheel_ahBarLength;
			global::AndroidHUD.Resource.Styleable.ProgressWheel_ahBarWidth = global::ELRONIA.Resource.Styleable.ProgressWheel_ahBarWidth;
			global::AndroidHUD.Resource.Styleable.ProgressWheel_ahCircleColor = global::ELRONIA.Resource.Styleable.ProgressWheel_ahCircleColor;
			global::AndroidHUD.Resource.Styleable.ProgressWheel_ahDelayMillis = global::ELRONIA.Resource.Styleable.ProgressWheel_ahDelayMillis;
			global::AndroidHUD.Resource.Styleable.ProgressWheel_ahRadius = global::ELRONIA.Resource.Styleable.ProgressWheel_ahRadius;
			global::AndroidHUD.Resource.Styleable.ProgressWheel_ahRimColor = global::ELRONIA.Resource.Styleable.ProgressWheel_ahRimColor;
			global::AndroidHUD.Resource.Styleable.ProgressWheel_ahRimWidth = global::ELRONIA.Resource.Styleable.ProgressWheel_ahRimWidth;
			global::AndroidHUD.Resource.Styleable.ProgressWheel_ahSpinSpeed = global::ELRONIA.Resource.Styleable.ProgressWheel_ahSpinSpeed;
			global::AndroidHUD.Resource.Styleable.ProgressWheel_ahText = global::ELRONIA.Resource.Styleable.ProgressWheel_ahText;
			global::AndroidHUD.Resource.Styleable.ProgressWheel_ahTextColor = global::ELRONIA.Resource.Styleable.ProgressWheel_ahTextColor;
			global::AndroidHUD.Resource.Styleable.ProgressWheel_ahTextSize = global::ELRONIA.Resource.Styleable.ProgressWheel_ahTextSize;
			// Two libraries receive one value here: Gcm.Client's library_name and
			// Xamarin.InAppBilling's library_name are both set to the app's single
			// String.library_name.
			global::Gcm.Client.Resource.String.library_name = global::ELRONIA.Resource.String.library_name;
			global::Xamarin.InAppBilling.Resource.String.library_name = global::ELRONIA.Resource.String.library_name;
		}
		
		/// <summary>
		/// Holds the six animation ids, a fade, a slide from the bottom and a slide from the top,
		/// each in both an in and an out form, numbered 2130968576 up to 2130968581.
		/// </summary>
		public class Animation
		{
			
			public const int xone_fade_in = 2130968576;
			
			public const int xone_fade_out = 2130968577;
			
			public const int xone_slide_in_bottom = 2130968578;
			
			public const int xone_slide_in_top = 2130968579;
			
			public const int xone_slide_out_bottom = 2130968580;
			
			public const int xone_slide_out_top = 2130968581;

			/// <summary>
			/// Follows the same pattern as every other nested class: the static constructor only
			/// calls the runtime's id update.
			/// </summary>
			static Animation() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			/// <summary>
			/// A private constructor stops the class from being instantiated outside Resource, so
			/// it serves only as a holder of constants. Each nested class declares one.
			/// </summary>
			private Animation()
			{
			}
		}
		
		/// <summary>
		/// Holds the attribute ids. The Styleable arrays near the end repeat these same numbers in
		/// ascending order, so any value changed here has to match the corresponding array entry
		/// there.
		/// </summary>
		public class Attribute
		{
			
			/// <summary>
			/// adSize, adSizes and adUnitId, 2130771971 to 2130771973, are the three entries of
			/// Styleable.AdsAttrs in that order.
			/// </summary>
			public const int adSize = 2130771971;

			public const int adSizes = 2130771972;

			public const int adUnitId = 2130771973;

			/// <summary>
			/// The ahBarColor to ahTextSize ids are declared alphabetically, not by value. Sorted
			/// by value they run from ahText (2130771974) to ahBarLength (2130771985), which is the
			/// order of Styleable.ProgressWheel.
			/// </summary>
			public const int ahBarColor = 2130771977;

			public const int ahBarLength = 2130771985;

			public const int ahBarWidth = 2130771984;

			public const int ahCircleColor = 2130771982;

			public const int ahDelayMillis = 2130771981;

			public const int ahRadius = 2130771983;

			public const int ahRimColor = 2130771978;

			public const int ahRimWidth = 2130771979;

			public const int ahSpinSpeed = 2130771980;

			public const int ahText = 2130771974;

			public const int ahTextColor = 2130771975;

			public const int ahTextSize = 2130771976;
			
			/// <summary>
			/// circleCrop, imageAspectRatio and imageAspectRatioAdjust hold 2130771970, 2130771969
			/// and 2130771968. Styleable.LoadingImageView lists them in reverse, starting from the
			/// lowest.
			/// </summary>
			public const int circleCrop = 2130771970;
			
			public const int imageAspectRatio = 2130771969;
			
			public const int imageAspectRatioAdjust = 2130771968;
			
			/// <summary>
			/// Reading a const field does not need the class to be initialized, so a use of one of
			/// these constants does not by itself guarantee that this constructor has run.
			/// </summary>
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute()
			{
			}
		}
		
		/// <summary>
		/// Holds two boolean resources, ga_autoActivityTracking and ga_reportUncaughtExceptions.
		/// </summary>
		public class Boolean
		{
			
			public const int ga_autoActivityTracking = 2131427328;
			
			public const int ga_reportUncaughtExceptions = 2131427329;

			static Boolean() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Boolean()
			{
			}
		}
		
		/// <summary>
		/// Color ids. The name Color hides Android.Graphics.Color inside Resource, so code here
		/// must qualify the graphics type to use it.
		/// </summary>
		public class Color
		{
			
			public const int bar_separator = 2131165197;
			
			public const int common_action_bar_splitter = 2131165193;
			
			public const int common_signin_btn_dark_text_default = 2131165184;
			
			public const int common_signin_btn_dark_text_disabled = 2131165186;
			
			public const int common_signin_btn_dark_text_focused = 2131165187;
			
			public const int common_signin_btn_dark_text_pressed = 2131165185;
			
			public const int common_signin_btn_default_background = 2131165192;
			
			public const int common_signin_btn_light_text_default = 2131165188;
			
			public const int common_signin_btn_light_text_disabled = 2131165190;
			
			public const int common_signin_btn_light_text_focused = 2131165191;
			
			public const int common_signin_btn_light_text_pressed = 2131165189;
			
			/// <summary>
			/// Several names appear in more than one nested class with different values.
			/// common_signin_btn_text_dark is 2131165202 here and 2130837530 in Drawable, so the
			/// enclosing class must always be named to pick the right id.
			/// </summary>
			public const int common_signin_btn_text_dark = 2131165202;
			
			public const int common_signin_btn_text_light = 2131165203;
			
			public const int holo_blue_highlight = 2131165194;
			
			public const int nav_background = 2131165195;
			
			public const int nav_background_selected = 2131165196;
			
			public const int pop_bar_background = 2131165199;
			
			public const int popover_background = 2131165200;
			
			public const int popover_foreground = 2131165201;
			
			public const int seekbar_track = 2131165198;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color()
			{
			}
		}
		
		/// <summary>
		/// Holds the activity's horizontal and vertical margin dimension ids.
		/// </summary>
		public class Dimension
		{
			
			public const int activity_horizontal_margin = 2131361792;
			
			public const int activity_vertical_margin = 2131361793;
			
			static Dimension() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension()
			{
			}
		}
		
		/// <summary>
		/// Drawable ids, in alphabetical order apart from a few entries such as btn_pressed, which
		/// sits between overlay_title and roundedbg.
		/// </summary>
		public class Drawable
		{
			
			public const int album = 2130837504;
			
			public const int arrow_down = 2130837505;
			
			public const int arrow_up = 2130837506;
			
			public const int back = 2130837507;
			
			public const int btn_crop_operator = 2130837508;
			
			public const int btn_crop_pressed = 2130837509;
			
			public const int btn_normal = 2130837510;
			
			public const int camera_crop_height = 2130837511;
			
			public const int camera_crop_width = 2130837512;
			
			public const int camera_switch = 2130837513;
			
			public const int camera_title = 2130837514;
			
			public const int CancelButton = 2130837515;
			
			public const int common_full_open_on_phone = 2130837516;
			
			public const int common_ic_googleplayservices = 2130837517;
			
			public const int common_signin_btn_icon_dark = 2130837518;
			
			public const int common_signin_btn_icon_disabled_dark = 2130837519;
			
			public const int common_signin_btn_icon_disabled_focus_dark = 2130837520;
			
			public const int common_signin_btn_icon_disabled_focus_light = 2130837521;
			
			public const int common_signin_btn_icon_disabled_light = 2130837522;
			
			public const int common_signin_btn_icon_focus_dark = 2130837523;
			
			public const int common_signin_btn_icon_focus_light = 2130837524;
			
			public const int common_signin_btn_icon_light = 2130837525;
			
			public const int common_signin_btn_icon_normal_dark = 2130837526;
			
			public const int common_signin_btn_icon_normal_light = 2130837527;
			
			public const int common_signin_btn_icon_pressed_dark = 2130837528;
			
			public const int common_signin_btn_icon_pressed_light = 2130837529;
			
			/// <summary>
			/// This Drawable entry shares its name with Color.common_signin_btn_text_dark, but the
			/// two are separate resources with different ids.
			/// </summary>
			public const int common_signin_btn_text_dark = 2130837530;
			
			public const int common_signin_btn_text_disabled_dark = 2130837531;
			
			public const int common_signin_btn_text_disabled_focus_dark = 2130837532;
			
			public const int common_signin_btn_text_disabled_focus_light = 2130837533;
			
			public const int common_signin_btn_text_disabled_light = 2130837534;
			
			public const int common_signin_btn_text_focus_dark = 2130837535;
			
			public const int common_signin_btn_text_focus_light = 2130837536;
			
			public const int common_signin_btn_text_light = 2130837537;
			
			public const int common_signin_btn_text_normal_dark = 2130837538;
			
			public const int common_signin_btn_text_normal_light = 2130837539;
			
			public const int common_signin_btn_text_pressed_dark = 2130837540;
			
			public const int common_signin_btn_text_pressed_light = 2130837541;
			
			public const int enter_adswatermark = 2130837542;
			
			public const int enter_background = 2130837543;
			
			public const int enter_button = 2130837544;
			
			public const int enter_help = 2130837545;
			
			public const int enter_instagram = 2130837546;
			
			public const int enter_puglife = 2130837547;
			
			public const int enter_restore = 2130837548;
			
			/// <summary>
			/// filter_01 to filter_27 take 27 consecutive values, from 2130837549 to 2130837575.
			/// </summary>
			public const int filter_01 = 2130837549;
			
			public const int filter_02 = 2130837550;
			
			public const int filter_03 = 2130837551;
			
			public const int filter_04 = 2130837552;
			
			public const int filter_05 = 2130837553;
			
			public const int filter_06 = 2130837554;
			
			public const int filter_07 = 2130837555;
			
			public const int filter_08 = 2130837556;
			
			public const int filter_09 = 2130837557;
			
			public const int filter_10 = 2130837558;
			
			public const int filter_11 = 2130837559;
			
			public const int filter_12 = 2130837560;
			
			public const int filter_13 = 2130837561;
			
			public const int filter_14 = 2130837562;
			
			public const int filter_15 = 2130837563;
			
			public const int filter_16 = 2130837564;
			
			public const int filter_17 = 2130837565;
			
			public const int filter_18 = 2130837566;
			
			public const int filter_19 = 2130837567;
			
			public const int filter_20 = 2130837568;
			
			public const int filter_21 = 2130837569;
			
			public const int filter_22 = 2130837570;
			
			public const int filter_23 = 2130837571;
			
			public const int filter_24 = 2130837572;
			
			public const int filter_25 = 2130837573;
			
			public const int filter_26 = 2130837574;
			
			public const int filter_27 = 2130837575;
			
			public const int filters_button = 2130837576;
			
			public const int FlashOffButton = 2130837577;
			
			public const int flash_btn = 2130837578;
			
			public const int FlashOnButton = 2130837579;
			
			/// <summary>
			/// frame_01 to frame_24 take 24 consecutive values, from 2130837580 to 2130837603.
			/// </summary>
			public const int frame_01 = 2130837580;
			
			public const int frame_02 = 2130837581;
			
			public const int frame_03 = 2130837582;
			
			public const int frame_04 = 2130837583;
			
			public const int frame_05 = 2130837584;
			
			public const int frame_06 = 2130837585;
			
			public const int frame_07 = 2130837586;
			
			public const int frame_08 = 2130837587;
			
			public const int frame_09 = 2130837588;
			
			public const int frame_10 = 2130837589;
			
			public const int frame_11 = 2130837590;
			
			public const int frame_12 = 2130837591;
			
			public const int frame_13 = 2130837592;
			
			public const int frame_14 = 2130837593;
			
			public const int frame_15 = 2130837594;
			
			public const int frame_16 = 2130837595;
			
			public const int frame_17 = 2130837596;
			
			public const int frame_18 = 2130837597;
			
			public const int frame_19 = 2130837598;
			
			public const int frame_20 = 2130837599;
			
			public const int frame_21 = 2130837600;
			
			public const int frame_22 = 2130837601;
			
			public const int frame_23 = 2130837602;
			
			public const int frame_24 = 2130837603;
			
			public const int frames_button = 2130837604;
			
			public const int ic_action_rotate_left = 2130837605;
			
			public const int ic_action_rotate_right = 2130837606;
			
			public const int ic_errorstatus = 2130837607;
			
			public const int ic_plusone_medium_off_client = 2130837608;
			
			public const int ic_plusone_small_off_client = 2130837609;
			
			public const int ic_plusone_standard_off_client = 2130837610;
			
			public const int ic_plusone_tall_off_client = 2130837611;
			
			public const int ic_rotate_left = 2130837612;
			
			public const int ic_rotate_right = 2130837613;
			
			public const int ic_stat_notification = 2130837614;
			
			public const int ic_successstatus = 2130837615;
			
			public const int Icon = 2130837616;
			
			public const int indicator_autocrop = 2130837617;
			
			public const int logo = 2130837618;
			
			public const int mirror_button_1 = 2130837619;
			
			public const int mirror_button_2 = 2130837620;
			
			public const int mirror_button_3 = 2130837621;
			
			public const int mirror_button_4 = 2130837622;
			
			public const int mirror_title = 2130837623;
			
			public const int overlay_1 = 2130837624;
			
			public const int overlay_2 = 2130837625;
			
			public const int overlay_3 = 2130837626;
			
			public const int overlay_4 = 2130837627;
			
			public const int overlay_5 = 2130837628;
			
			public const int overlay_6 = 2130837629;
			
			public const int overlay_title = 2130837630;
			
			public const int btn_pressed = 2130837631;
			
			public const int roundedbg = 2130837632;
			
			public const int roundedbgdark = 2130837633;
			
			public const int seekbar_max = 2130837634;
			
			public const int seekbar_min = 2130837635;
			
			public const int SeekBar_Progress = 2130837636;
			
			public const int seekbar_thumb = 2130837637;
			
			public const int selector_crop_button = 2130837638;
			
			public const int selector_crop_button_new = 2130837639;
			
			public const int text_button = 2130837640;
			
			public const int tick = 2130837641;
			
			public const int tones_button = 2130837642;
			
			public const int unlockall_body = 2130837643;
			
			public const int unlockall_title = 2130837644;
			
			public const int xone_ic_clear_mtrl_alpha = 2130837645;
			
			/// <summary>
			/// Same static constructor as every other nested class: one call to the runtime's id
			/// update and nothing else.
			/// </summary>
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		/// <summary>
		/// View ids. The listing is only partly alphabetical; textViewArrowDown and
		/// textViewArrowUp, for example, sit next to albumButton. Lookups go by name, so order
		/// carries no meaning.
		/// </summary>
		public class Id
		{
			
			public const int adjust_height = 2131492864;
			
			public const int adjust_width = 2131492865;
			
			public const int albumButton = 2131492956;
			
			public const int textViewArrowDown = 2131492979;
			
			public const int textViewArrowUp = 2131492977;
			
			public const int backButton = 2131492953;
			
			public const int bottomNavView = 2131492961;
			
			public const int cameraButton = 2131492963;
			
			public const int close = 2131492982;
			
			public const int closeButton = 2131492988;
			
			public const int discard = 2131492869;
			
			public const int emptySquareView = 2131492959;
			
			public const int unlockAllButton = 2131492876;
			
			/// <summary>
			/// enter_background is also a Drawable (2130837543). The view id here is a different
			/// number, 2131492873.
			/// </summary>
			public const int enter_background = 2131492873;
			
			public const int openCameraButton = 2131492878;
			
			public const int emailButton = 2131492875;
			
			public const int instagramButton = 2131492874;
			
			public const int playstoreButton = 2131492879;
			
			public const int restoreButton = 2131492877;
			
			public const int imageViewEmboss = 2131492886;
			
			public const int imageViewDream = 2131492887;
			
			public const int imageViewSketch = 2131492888;
			
			public const int imageViewMash = 2131492889;
			
			public const int imageViewFilter1 = 2131492890;
			
			public const int imageViewFilter2 = 2131492891;
			
			public const int imageViewFilter3 = 2131492892;
			
			public const int imageViewFilter4 = 2131492893;
			
			public const int imageViewFilter5 = 2131492894;
			
			public const int imageViewFilter6 = 2131492895;
			
			public const int imageViewFilter7 = 2131492896;
			
			public const int imageViewFilter8 = 2131492897;
			
			public const int imageViewFilter9 = 2131492898;
			
			public const int imageViewFilter10 = 2131492899;
			
			public const int imageViewFilter11 = 2131492900;
			
			public const int imageViewFilter12 = 2131492901;
			
			public const int imageViewFilter13 = 2131492902;
			
			public const int imageViewFilter14 = 2131492903;
			
			public const int imageViewFilter15 = 2131492904;
			
			public const int imageViewFilter16 = 2131492905;
			
			public const int imageViewFilter17 = 2131492906;
			
			public const int imageViewFilter18 = 2131492907;
			
			public const int imageViewTexture1 = 2131492908;
			
			public const int imageViewTexture2 = 2131492909;
			
			public const int imageViewTexture3 = 2131492910;
			
			public const int imageViewTexture4 = 2131492911;
			
			public const int imageViewTexture5 = 2131492912;
			
			public const int button_filters = 2131492915;
			
			public const int flashButton = 2131492954;
			
			public const int cameraFrameLayout = 2131492958;
			
			public const int frameLayoutViewGroup = 2131492985;
			
			public const int imageViewFrame1 = 2131492917;
			
			public const int imageViewFrame2 = 2131492918;
			
			public const int imageViewFrame3 = 2131492919;
			
			public const int imageViewFrame4 = 2131492920;
			
			public const int imageViewFrame5 = 2131492921;
			
			public const int imageViewFrame6 = 2131492922;
			
			public const int imageViewFrame7 = 2131492923;
			
			public const int imageViewFrame8 = 2131492924;
			
			public const int imageViewFrame9 = 2131492925;
			
			public const int imageViewFrame10 = 2131492926;
			
			public const int imageViewFrame11 = 2131492927;
			
			public const int imageViewFrame12 = 2131492928;
			
			public const int imageViewFrame13 = 2131492929;
			
			public const int imageViewFrame14 = 2131492930;
			
			public const int imageViewFrame15 = 2131492931;
			
			public const int imageViewFrame16 = 2131492932;
			
			public const int imageViewFrame17 = 2131492933;
			
			public const int imageViewFrame18 = 2131492934;
			
			public const int imageViewFrame19 = 2131492935;
			
			public const int imageViewFrame20 = 2131492936;
			
			public const int imageViewFrame21 = 2131492937;
			
			public const int imageViewFrame22 = 2131492938;
			
			public const int imageViewFrame23 = 2131492939;
			
			public const int imageViewFrame24 = 2131492940;
			
			public const int button_frames = 2131492916;
			
			public const int button_hsl = 2131492914;
			
			public const int image = 2131492868;
			
			public const int imageViewGreen = 2131492883;
			
			public const int imageViewRed = 2131492882;
			
			public const int imgSeek2Max = 2131492942;
			
			public const int imgSeek2Min = 2131492941;
			
			public const int imgSeek3Max = 2131492945;
			
			public const int imgSeek3Min = 2131492944;
			
			public const int linearLayout = 2131492885;
			
			public const int loadingImage = 2131492949;
			
			public const int loadingProgressBar = 2131492947;
			
			public const int loadingProgressWheel = 2131492950;
			
			public const int locationNameTextView = 2131492989;
			
			public const int logoView = 2131492965;
			
			public const int mainLayout = 2131492951;
			
			public const int mirrorButton = 2131492964;
			
			public const int mirrorOffsetBar = 2131492990;
			
			public const int mirror1Button = 2131492966;
			
			public const int mirror2Button = 2131492967;
			
			public const int mirror3Button = 2131492968;
			
			public const int mirror4Button = 2131492969;
			
			public const int navBar = 2131492913;
			
			public const int none = 2131492866;
			
			public const int overlapBarView = 2131492960;
			
			public const int imageViewOverlay1 = 2131492970;
			
			public const int imageViewOverlay2 = 2131492971;
			
			public const int imageViewOverlay3 = 2131492972;
			
			public const int imageViewOverlay4 = 2131492973;
			
			public const int imageViewOverlay5 = 2131492974;
			
			public const int imageViewOverlay6 = 2131492975;
			
			public const int overlayButton = 2131492962;
			
			public const int popoverLayout = 2131492976;
			
			public const int promptTextView = 2131492987;
			
			public const int relativeLayoutViewGroup = 2131492986;
			
			public const int rotateLeft = 2131492870;
			
			public const int rotateRight = 2131492871;
			
			/// <summary>
			/// save is also a String id (2131099694). The view id here, 2131492872, is not
			/// interchangeable with it.
			/// </summary>
			public const int save = 2131492872;
			
			public const int hsvFilters = 2131492881;
			
			public const int seekBarHue = 2131492884;
			
			public const int seekBarSaturation = 2131492943;
			
			public const int seekBarLightness = 2131492946;
			
			public const int layoutSeekBar = 2131492880;
			
			public const int switchCameraButton = 2131492955;
			
			public const int textView = 2131492978;
			
			public const int textViewStatus = 2131492948;
			
			public const int tickButton = 2131492957;
			
			public const int titleRow = 2131492980;
			
			public const int topNavView = 2131492952;
			
			public const int unlockallBody = 2131492984;
			
			public const int unlockall_button = 2131492983;
			
			public const int unlockall_title = 2131492981;
			
			public const int webViewContainer = 2131492867;
			
			/// <summary>
			/// The same runtime call, here for the Id class.
			/// </summary>
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		/// <summary>
		/// Holds two integer resources: ga_dispatchPeriod and google_play_services_version.
		/// </summary>
		public class Integer
		{
			
			public const int ga_dispatchPeriod = 2131230721;
			
			public const int google_play_services_version = 2131230720;
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer()
			{
			}
		}
		
		/// <summary>
		/// Layout ids. loading, loadingimage and loadingprogress are also passed to AndroidHUD in
		/// UpdateIdValues.
		/// </summary>
		public class Layout
		{
			
			public const int activity_popup = 2130903040;
			
			public const int cropimage = 2130903041;
			
			public const int EnterScreenLayout = 2130903042;
			
			public const int FiltersBarView = 2130903043;
			
			public const int FiltersTextFramesBarView = 2130903044;
			
			public const int FramesBarView = 2130903045;
			
			public const int HSLBarView = 2130903046;
			
			public const int loading = 2130903047;
			
			public const int loadingimage = 2130903048;
			
			public const int loadingprogress = 2130903049;
			
			public const int main = 2130903050;
			
			public const int MainNornelioLayout = 2130903051;
			
			public const int MirrorBarView = 2130903052;
			
			public const int OverlayFilterBarView = 2130903053;
			
			public const int PopoverText = 2130903054;
			
			public const int TopNavLayout = 2130903055;
			
			public const int UnlockAllLayout = 2130903056;
			
			public const int xone_tip = 2130903057;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		/// <summary>
		/// Holds raw resource ids for gtm_analytics and javascriptbridge.
		/// </summary>
		public class Raw
		{
			
			public const int gtm_analytics = 2131034112;
			
			public const int javascriptbridge = 2131034113;

			static Raw() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw()
			{
			}
		}
		
		/// <summary>
		/// String ids. The name String hides System.String inside Resource, so a string type
		/// written here has to be spelled string or global::System.String.
		/// </summary>
		public class String
		{
			
			public const int accept = 2131099684;
			
			public const int action_settings = 2131099688;
			
			public const int app_name = 2131099689;
			
			public const int auth_google_play_services_client_facebook_display_name = 2131099649;
			
			public const int auth_google_play_services_client_google_display_name = 2131099648;
			
			public const int cancel = 2131099693;
			
			public const int common_android_wear_notification_needs_update_text = 2131099652;
			
			public const int common_android_wear_update_text = 2131099665;
			
			public const int common_android_wear_update_title = 2131099663;
			
			public const int common_google_play_services_api_unavailable_text = 2131099679;
			
			public const int common_google_play_services_enable_button = 2131099661;
			
			public const int common_google_play_services_enable_text = 2131099660;
			
			public const int common_google_play_services_enable_title = 2131099659;
			
			public const int common_google_play_services_error_notification_requested_by_msg = 2131099654;
			
			public const int common_google_play_services_install_button = 2131099658;
			
			public const int common_google_play_services_install_text_phone = 2131099656;
			
			public const int common_google_play_services_install_text_tablet = 2131099657;
			
			public const int common_google_play_services_install_title = 2131099655;
			
			public const int common_google_play_services_invalid_account_text = 2131099671;
			
			public const int common_google_play_services_invalid_account_title = 2131099670;
			
			public const int common_google_play_services_needs_enabling_title = 2131099653;
			
			public const int common_google_play_services_network_error_text = 2131099669;
			
			public const int common_google_play_services_network_error_title = 2131099668;
			
			public const int common_google_play_services_notification_needs_update_title = 2131099651;
			
			public const int common_google_play_services_notification_ticker = 2131099650;
			
			public const int common_google_play_services_sign_in_failed_text = 2131099681;
			
			public const int common_google_play_services_sign_in_failed_title = 2131099680;
			
			public const int common_google_play_services_unknown_issue = 2131099672;
			
			public const int common_google_play_services_unsupported_text = 2131099674;
			
			public const int common_google_play_services_unsupported_title = 2131099673;
			
			public const int common_google_play_services_update_button = 2131099675;
			
			public const int common_google_play_services_update_text = 2131099664;
			
			public const int common_google_play_services_update_title = 2131099662;
			
			public const int common_google_play_services_updating_text = 2131099667;
			
			public const int common_google_play_services_updating_title = 2131099666;
			
			public const int common_open_on_phone = 2131099678;
			
			public const int common_signin_button_text = 2131099676;
			
			public const int common_signin_button_text_long = 2131099677;
			
			public const int create_calendar_message = 2131099687;
			
			public const int create_calendar_title = 2131099686;
			
			public const int decline = 2131099685;
			
			public const int ga_trackingId = 2131099699;
			
			public const int hello = 2131099700;
			
			/// <summary>
			/// This one value is copied into three libraries by UpdateIdValues: AndroidHUD,
			/// Gcm.Client and Xamarin.InAppBilling.
			/// </summary>
			public const int library_name = 2131099692;
			
			public const int no_storage_card = 2131099697;
			
			public const int not_enough_space = 2131099698;
			
			public const int openCamera = 2131099701;
			
			public const int preparing_card = 2131099696;
			
			/// <summary>
			/// This shares its name with Id.save, but the two numbers differ: 2131099694 here and
			/// 2131492872 there.
			/// </summary>
			public const int save = 2131099694;
			
			public const int saving_image = 2131099695;
			
			public const int store_picture_message = 2131099683;
			
			public const int store_picture_title = 2131099682;
			
			public const int title_activity_popup = 2131099690;
			
			public const int xone_tip_prompt = 2131099691;
			
			/// <summary>
			/// The same runtime call as in the other nested classes.
			/// </summary>
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
		
		/// <summary>
		/// Holds style ids, the CropButton style and three themes.
		/// </summary>
		public class Style
		{
			
			public const int CropButton = 2131296258;
			
			public const int Theme_IAPTheme = 2131296256;
			
			public const int Theme_Splash = 2131296259;
			
			public const int Theme_Transparent = 2131296257;

			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style()
			{
			}
		}
		
		/// <summary>
		/// Each array lists attribute ids, and each constant named Array_attr gives the position of
		/// that attribute in its array. Android's styled-attribute lookups use the array to request
		/// the attributes and the index to read a single result.
		/// </summary>
		public class Styleable
		{
			
			/// <summary>
			/// Checked one by one: AdsAttrs_adSize 0, adSizes 1 and adUnitId 2 select 2130771971,
			/// 2130771972 and 2130771973, which are Attribute.adSize, adSizes and adUnitId.
			/// </summary>
			public const int AdsAttrs_adSize = 0;

			public const int AdsAttrs_adSizes = 1;

			public const int AdsAttrs_adUnitId = 2;

			/// <summary>
			/// The declaration order here is 2, 1, 0, but the index values decide the position.
			/// circleCrop at 2 selects 2130771970 and imageAspectRatioAdjust at 0 selects
			/// 2130771968, matching Attribute.
			/// </summary>
			public const int LoadingImageView_circleCrop = 2;
			
			public const int LoadingImageView_imageAspectRatio = 1;
			
			public const int LoadingImageView_imageAspectRatioAdjust = 0;

			/// <summary>
			/// Every index checks out: ahText 0 selects 2130771974, ahBarColor 3 selects
			/// 2130771977, and ahBarLength 11 selects 2130771985, each equal to the Attribute
			/// constant of the same name. UpdateIdValues copies all twelve indices to AndroidHUD.
			/// </summary>
			public const int ProgressWheel_ahBarColor = 3;

			public const int ProgressWheel_ahBarLength = 11;

			public const int ProgressWheel_ahBarWidth = 10;

			public const int ProgressWheel_ahCircleColor = 8;

			public const int ProgressWheel_ahDelayMillis = 7;

			public const int ProgressWheel_ahRadius = 9;

			public const int ProgressWheel_ahRimColor = 4;

			public const int ProgressWheel_ahRimWidth = 5;

			public const int ProgressWheel_ahSpinSpeed = 6;

			public const int ProgressWheel_ahText = 0;

			public const int ProgressWheel_ahTextColor = 1;

			public const int ProgressWheel_ahTextSize = 2;
			
			/// <summary>
			/// These arrays are public static and not readonly, so any code can replace or change
			/// them. Unlike the const fields, they are real fields, and reading one runs
			/// Styleable's static constructor first.
			/// </summary>
			public static int[] AdsAttrs = new int[] {
					2130771971,
					2130771972,
					2130771973};
			
			/// <summary>
			/// The values are in ascending order and line up with the LoadingImageView_ indices
			/// above: position 0 is imageAspectRatioAdjust, 1 is imageAspectRatio and 2 is
			/// circleCrop.
			/// </summary>
			public static int[] LoadingImageView = new int[] {
					2130771968,
					2130771969,
					2130771970};
			
			/// <summary>
			/// Twelve ids in ascending order, 2130771974 to 2130771985. Position n matches the
			/// ProgressWheel_ constant whose value is n. UpdateIdValues hands this same array
			/// object to AndroidHUD.
			/// </summary>
			public static int[] ProgressWheel = new int[] {
					2130771974,
					2130771975,
					2130771976,
					2130771977,
					2130771978,
					2130771979,
					2130771980,
					2130771981,
					2130771982,
					2130771983,
					2130771984,
					2130771985};
			
			/// <summary>
			/// This runs before the first read of AdsAttrs, LoadingImageView or ProgressWheel,
			/// because those static array fields need the class to be initialized. The const
			/// indices do not.
			/// </summary>
			static Styleable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			/// <summary>
			/// Styleable cannot be instantiated; its members are only the index constants and the
			/// three arrays.
			/// </summary>
			private Styleable()
			{
			}
		}
	}
}
#pragma warning restore 1591
