/*
 * EULA page whose accept button sends the user on to the token entry screen.
 */
using System.Windows;
using System.Windows.Controls;

namespace LicenseManager;
public partial class Frame0_Eula : Page
{
	/// <summary>
	/// Must be assigned before Accept is clicked, or the click throws.
	/// </summary>
	public INavigation Navigation { get; set; } = null!;

	public Frame0_Eula()
	{
		InitializeComponent();
	}

	private void btnAccept_Click(object sender, RoutedEventArgs e)
	{
		Navigation.ToTokenScreen();
	}
}
