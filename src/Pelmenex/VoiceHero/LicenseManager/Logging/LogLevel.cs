namespace Pelmenex.VoiceHero.LicenseManager.Logging;

/// <summary>
/// An entry is kept when its value is at or below LogManager.LogLevel, so Debug keeps every entry.
/// </summary>
public enum LogLevel
{
	FatalError,
	Error,
	Information,
	Debug,
}
