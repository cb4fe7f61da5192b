/*
 * Page with no logic beyond loading its XAML.
 */
using System.Windows.Controls;

namespace LicenseManager;
public partial class Frame2_InstallingVoice : Page
{
	public Frame2_InstallingVoice()
	{
		InitializeComponent();
	}
}
