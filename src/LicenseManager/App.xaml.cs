using System.Windows;

namespace LicenseManager;
public partial class App : Application
{
	private void Application_Startup(object sender, StartupEventArgs e)
	{
		// A token given as the first argument takes the automatic activation path.
		if (e.Args.Length > 0)
		{
			LicenseManager.MainWindow.PredefinedAccessToken = e.Args[0];
		}
	}
}
