namespace Pelmenex.VoiceHero.LicenseManager;

public static class ProductData
{
	/// <summary>
	/// The machine-wide program data folder of the product.
	/// </summary>
	public static string PelmenexProgramDataRoot =>
		Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Pelmenex");
}
