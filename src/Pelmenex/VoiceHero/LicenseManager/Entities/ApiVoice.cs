namespace Pelmenex.VoiceHero.LicenseManager.Entities;

/// <summary>
/// A voice that the licence server gives for an access token.
/// </summary>
public class ApiVoice
{
	public string Name { get; set; } = string.Empty;
}
