/*
 * Event data carrying the exception that the logger reports through ExceptionOccured.
 */
namespace Pelmenex.VoiceHero.LicenseManager.Logging;

public class ExceptionOccuredEventArgs : EventArgs
{
	public Exception Exception { get; }

	public ExceptionOccuredEventArgs(Exception exception)
	{
		Exception = exception;
	}
}
