/*
 * Hosts one frame whose content switches between the EULA, token entry, voice installation and
 * player pages, and acts as those pages' INavigation. On load it starts the parrot animation. When
 * PredefinedAccessToken is set, it shows the installing page while voices are initialized with
 * that token, and falls back to token entry if initialization throws.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Pelmenex.VoiceHero.LicenseManager;
using Pelmenex.VoiceHero.LicenseManager.Entities;
using Pelmenex.VoiceHero.LicenseManager.Logging;
using WpfAnimatedGif;

namespace LicenseManager;
public partial class MainWindow : Window, INavigation
{
	/// <summary>
	/// Must be set before the window loads; a non-blank value makes Window_Loaded bypass the EULA
	/// page.
	/// </summary>
	public static string PredefinedAccessToken { get; set; } = string.Empty;

	public MainWindow()
	{
		InitializeComponent();
		
	}

	private void Window_Loaded(object sender, RoutedEventArgs e)
	{
		//load gif image into control
		var animImage = new BitmapImage();
		animImage.BeginInit();
		animImage.UriSource = new Uri("pack://application:,,,/images/parrot-127-128.gif");
		animImage.EndInit();
		ImageBehavior.SetAnimatedSource(imgParrot, animImage);

		if (!string.IsNullOrWhiteSpace(PredefinedAccessToken))
		{
			SetFrame2();
			// Runs without being awaited, so Window_Loaded returns at once; the catch below swaps
			// in the token page when initialization fails.
			StartAutoAccessToken();
		}
		else
		{
			ToEulaFrame();
		}

	}

	private void SetFrame1()
	{
		var f1 = new Frame1_EnterToken();
		f1.Navigation = this;
		frmMain.Content = f1;
	}

	private void SetFrame2()
	{
		frmMain.Content = new Frame2_InstallingVoice();
	}


	private void ToEulaFrame()
	{
		Frame0_Eula f0 = new Frame0_Eula();
		f0.Navigation = this;
		frmMain.Content = f0;
	}

	private async Task StartAutoAccessToken()
	{
		try
		{
			await VoiceManager.Instance.InitVoiceAutomatically(PredefinedAccessToken);
			ToPlayer(VoiceManager.Instance.GetCachedVoices());
		}
		catch (Exception ex)
		{
			Console.WriteLine(ex.Message + " " + ex.StackTrace);
			SetFrame1();
		}
		
	}

	private void frmMain_Navigated_1(object sender, System.Windows.Navigation.NavigationEventArgs e)
	{
	}

	private void btnClose_Click(object sender, RoutedEventArgs e)
	{
		Application.Current.Shutdown();
	}

	public void ToLoadingScreen()
	{
		frmMain.Content = new Frame2_InstallingVoice();
		LogManager.Instance.LogInfo("ToLoadingScreen", new StackTrace().ToString());
	}

	public void ToPlayer(ApiVoice[] voices)
	{
		var f3 = new Frame3_Player();
		f3.SetVoices(voices);
		frmMain.Content = f3;
		LogManager.Instance.LogInfo("ToPlayer", new StackTrace().ToString());
	}

	public void ToTokenScreen()
	{
		// Sets Navigation, as SetFrame1 does, so the page can call back into this window.
		frmMain.Content = new Frame1_EnterToken { Navigation = this };
	}

	private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
	{
		if (e.ButtonState == MouseButtonState.Pressed)
		{
			DragMove();
		}
	}
}
