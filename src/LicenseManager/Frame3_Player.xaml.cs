/*
 * Page that lists voices; SetVoices binds the given array to the list.
 */
using System.Windows.Controls;
using Pelmenex.VoiceHero.LicenseManager.Entities;

namespace LicenseManager;
public partial class Frame3_Player : Page
{
	public Frame3_Player()
	{
		InitializeComponent();
	}

	public void SetVoices(ApiVoice[] voices)
	{
		lstVoices.ItemsSource = voices;
	}
}
