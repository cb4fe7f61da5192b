/*
 * Reads an access token, shows the loading screen while the licence server is asked, then opens
 * the player with the cached voices, or returns to the token screen with the error's message.
 */
using System.Windows;
using System.Windows.Controls;
using Pelmenex.VoiceHero.LicenseManager;

namespace LicenseManager;
public partial class Frame1_EnterToken : Page
{
	public INavigation Navigation { get; set; } = null!;

	public Frame1_EnterToken()
	{
		InitializeComponent();
	}

	private async void btnActivate_Click(object sender, RoutedEventArgs e)
	{
		var token = txtToken.Text.Trim();
		// Whitespace-only input never reaches the server.
		if (string.IsNullOrWhiteSpace(token))
		{
			MessageBox.Show("Please enter an access token.");
			return;
		}

		Navigation.ToLoadingScreen();
		try
		{
			await VoiceManager.Instance.InitVoiceAutomatically(token);
			Navigation.ToPlayer(VoiceManager.Instance.GetCachedVoices());
		}
		catch (Exception ex)
		{
			// The licence server refused the token or could not be reached.
			Navigation.ToTokenScreen();
			MessageBox.Show("The voice could not be activated. " + ex.Message);
		}
	}
}
