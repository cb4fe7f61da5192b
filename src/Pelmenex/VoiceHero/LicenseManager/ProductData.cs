namespace Pelmenex.VoiceHero.LicenseManager;

public static class ProductData
{
	/// <summary>
	/// The machine-wide program data folder of the product.
	/// </summary>
	public static string PelmenexProgramDataRoot =>
		Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Pelmenex");

	/// <summary>
	/// The licence server's address: LICENSE_API_URL, else the local stand-in's.
	/// </summary>
	public static string ApiUrl =>
		Environment.GetEnvironmentVariable("LICENSE_API_URL") ?? "http://localhost:5080/";
}
