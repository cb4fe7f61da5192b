namespace Pelmenex.VoiceHero.LicenseManager.Logging;

public class LogEntry
{
	public LogLevel Level { get; set; }
	public string Message { get; set; } = string.Empty;
	public string? Details { get; set; }
	/// <summary>
	/// Local time at which the entry was made.
	/// </summary>
	public DateTime CreatedWhen { get; } = DateTime.Now;
}
