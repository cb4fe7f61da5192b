/*
 * Logging contract with debug, info, error and fatal levels; error levels take either details text
 * or an exception.
 */
namespace Pelmenex.VoiceHero.LicenseManager.Logging;

public interface ILogging
{
	void LogDebug(string message, string details = null);
	void LogInfo(string message, string details = null);
	void LogError(string message, string details);
	void LogError(string message, Exception ex);
	void LogFatalError(string message, string details);
	void LogFatalError(string message, Exception ex);
}
