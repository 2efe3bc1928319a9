// The launcher screen, the unlock screen without a target and Global.DisplayAlert.
using System.Linq;
using Android.Content;
using Android.Host;
using Android.OS;
using ELRONIA;
using Xunit;

/// <summary>
/// Boots the app to its launcher screen and checks, from the lines Run returns, which activity
/// starts or which intent opens for each button, and that Device.Top follows. Tests that call app
/// code directly post it to the main looper, then send an empty command to collect the lines it
/// produced.
/// </summary>
public class LauncherTests : AppHarness
{
	[Fact]
	public void OpenCameraOpensTheEditor ()
	{
		Boot ();
		Assert.Contains ("activity started: MainNornelioActivity", Run ("tap openCameraButton"));
		// Device.Top is the activity now in front.
		Assert.IsType<MainNornelioActivity> (Device.Top);
	}

	[Fact]
	public void InstagramFallsBackToTheWebProfile ()
	{
		Boot ();
		Assert.Contains ("intent opened: browser act=android.intent.action.VIEW dat=http://instagram.com/exampleaccount", Run ("tap instagramButton"));
	}

	[Fact]
	public void EmailOpensTheMailChooser ()
	{
		Boot ();
		Assert.Contains ("intent opened: mail act=android.intent.action.SENDTO dat=mailto:info@contact.example chooser=\"Send email using\"", Run ("tap emailButton"));
	}

	[Fact]
	public void PlayStoreFallsBackToTheWebStore ()
	{
		Boot ();
		Assert.Contains ("intent opened: browser act=android.intent.action.VIEW dat=http://play.google.com/store/apps/details?id=com.example.puglife", Run ("tap playstoreButton"));
	}

	[Fact]
	public void UnlockAndRestoreOpenTheUnlockScreenWithTheirTarget ()
	{
		Boot ();
		Assert.Contains ("activity started: UnlockAllActivity {iapTarget=unlockall}", Run ("tap unlockAllButton"));
		// Back from the unlock screen returns to the launcher, so the restore button can be tapped
		// there.
		Run ("back");
		Assert.IsType<EnterScreenActivity> (Device.Top);
		Assert.Contains ("activity started: UnlockAllActivity {iapTarget=restore}", Run ("tap restoreButton"));
	}

	[Fact]
	public void UnlockScreenWithoutTargetClosesAtOnce ()
	{
		Boot ();
		// The intent carries no iapTarget extra, and the unlock screen answers that by finishing
		// as Canceled.
		Looper.MainLooper.Run (() => Device.Top.StartActivity (new Intent (Device.Top, typeof (UnlockAllActivity))));
		var lines = Run ("");
		Assert.Contains ("activity finished: UnlockAllActivity result=Canceled", lines);
		Assert.IsType<EnterScreenActivity> (Device.Top);
	}

	[Fact]
	public void DisplayAlertShowsItsTextUntilOk ()
	{
		Boot ();
		Looper.MainLooper.Run (() => Global.DisplayAlert (Device.Top, "Error", "Error purchasing item."));
		Assert.Contains ("dialog: Error | Error purchasing item. [Ok]", Run (""));
		// Device.Dialogs holds the one open dialog, with its title and message.
		Assert.Equal (("Error", "Error purchasing item."), Device.Dialogs.Select (d => (d.Title, d.Message)).Single ());
		Assert.Contains ("dialog dismissed: Error | Error purchasing item.", Run ("dialog Ok"));
		// Tapping Ok removes the dialog from Device.Dialogs.
		Assert.Empty (Device.Dialogs);
	}

	[Fact]
	public void DisplayAlertLeavesOutAnEmptyTitle ()
	{
		Boot ();
		Looper.MainLooper.Run (() => Global.DisplayAlert (Device.Top, "", "Saved."));
		Assert.Contains ("dialog: | Saved. [Ok]", Run (""));
		// An empty title is set as null, not as an empty string, and the line shows it as nothing
		// before the bar.
		Assert.Null (Device.Dialogs.Single ().Title);
	}
}
