/*
 * Exercises the process-wide LogManager: the order of records, filtering by level and IsEnabled,
 * entries written after a read, and error text raising ExceptionOccured.
 */
using Pelmenex.VoiceHero.LicenseManager.Logging;
using Xunit;

namespace LicenseManager.Tests;

// The logger is one per process, so all of its tests stay in this class and find entries by unique text.
public class LogManagerTests
{
	private static LogManager Log => LogManager.Instance;

	/// <summary>
	/// Gives 32 hex digits with no dashes, so each test finds its own entries despite the shared
	/// state.
	/// </summary>
	private static string Unique() => Guid.NewGuid().ToString("N");

	[Fact]
	public async Task LoggedEntriesComeBackNewestFirst()
	{
		string first = Unique(), second = Unique();
		Log.LogInfo(first);
		Log.LogDebug(second, "details");

		var records = await Log.GetLastRecords(20);

		// Each record starts with a bracketed time to milliseconds, then the message, a period, a
		// space and the details.
		Assert.Matches(@"\[\d\d:\d\d:\d\d\.\d{3}\] " + second + @"\. details", records);
		Assert.Matches(@"\[\d\d:\d\d:\d\d\.\d{3}\] " + first + @"\. ", records);
		// The later entry comes first in the text.
		Assert.True(records.IndexOf(second) < records.IndexOf(first));
	}

	[Fact]
	public async Task LevelAndIsEnabledDropEntries()
	{
		string info = Unique(), error = Unique(), disabled = Unique();
		Log.LogLevel = LogLevel.Error;
		Log.LogInfo(info);
		Log.LogError(error, "details");
		// Restores the shared level and enablement so the other tests see Debug and logging
		// switched on.
		Log.LogLevel = LogLevel.Debug;
		Log.IsEnabled = false;
		Log.LogInfo(disabled);
		Log.IsEnabled = true;

		var records = await Log.GetLastRecords(20);

		Assert.Contains(error, records);
		Assert.DoesNotContain(info, records);
		Assert.DoesNotContain(disabled, records);
	}

	[Fact]
	public async Task EntryLoggedAfterGetLastRecordsReachesTheFile()
	{
		Log.LogInfo(Unique());
		await Log.GetLastRecords(5);
		string later = Unique();
		Log.LogInfo(later);

		Assert.Contains(later, await Log.GetLastRecords(5));
	}

	[Fact]
	public void ErrorsWithTextRaiseExceptionOccured()
	{
		var raised = new List<Exception>();
		EventHandler<ExceptionOccuredEventArgs> handler = (_, e) => raised.Add(e.Exception);
		Log.ExceptionOccured += handler;
		try
		{
			Log.LogError("error", "error details");
			Log.LogFatalError("fatal", "fatal details");
		}
		finally
		{
			Log.ExceptionOccured -= handler;
		}

		// The exception's message joins the message and the details with one space.
		Assert.Equal(new[] { "error error details", "fatal fatal details" }, raised.Select(ex => ex.Message));
	}
}
