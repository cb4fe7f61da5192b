/*
 * Queues log entries and writes them from one background task to a per-day file, echoing them to
 * the console when a debugger is attached. AddLog creates the folder, queue and worker on the
 * first entry that passes the level filter, and signals the worker for each entry. GetLastRecords
 * stops the worker, waits for it to close the file, reads the tail and starts a new worker. The
 * error overloads also raise ExceptionOccured.
 */
using System.Collections;
using System.Text;

namespace Pelmenex.VoiceHero.LicenseManager.Logging;

public class LogManager : ILogging
{
	#region EventHandlers

	public event EventHandler<ExceptionOccuredEventArgs> ExceptionOccured;

	#endregion

	#region Fields

	public LogLevel LogLevel { get; set; } = LogLevel.Debug;
	public bool IsEnabled { get; set; } = true;

	private Queue? _logQueue = null;
	private StreamWriter? _logStream = null;
	private string _logRootPath = string.Empty;
	private object _logSync = new object();
	private object _logStreamSync = new();
	private string _currentLogFile = string.Empty;
	private bool _abortLogging = false;
	private Task? _loggingTask = null;
	/// <summary>
	/// Auto-reset, so several Sets before the worker wakes collapse into one wake-up; this is why
	/// the worker drains the whole queue each time.
	/// </summary>
	private AutoResetEvent _newLogEntry = new(false);

	#endregion

	#region Singleton

	private static readonly Lazy<LogManager> _instance = new(() => new LogManager());

	public static LogManager Instance => _instance.Value;

	private LogManager()
	{
	}

	#endregion

	public static void SystemLog(string message)
	{
		Console.WriteLine(message);
	}

	/// <summary>
	/// Returns up to recordCount lines, newest first: a file holding A, B, C with recordCount 2
	/// yields C then B. It returns empty if all ten reads fail, after about five seconds of
	/// retries.
	/// </summary>
	internal async Task<string> GetLastRecords(int recordCount)
	{
		AbortLogging();
		// The worker writes every queued entry before it ends.
		if (_loggingTask != null)
			await _loggingTask;
		string result = string.Empty;
		var logFile = GetCurrentLogPath();
		int maxAttemptCount = 10;
		while (maxAttemptCount > 0)
		{
			try
			{
				var lines = File.ReadAllLines(logFile, Encoding.UTF8).Reverse().Take(recordCount).ToArray();
				result = string.Join(Environment.NewLine, lines);
				break;
			}
			catch
			{
				maxAttemptCount--;
				await Task.Delay(500);
			}

		}
		ResumeLogging();

		return result;
	}

	public void AbortLogging()
	{
		_abortLogging = true;
		_newLogEntry.Set();
	}

	private void ResumeLogging()
	{
		_abortLogging = false;
		// The worker ended with the abort, so a new one takes the entries logged from now on.
		if (_logQueue != null)
			_loggingTask = Task.Run(() => InfiniteLogging());
	}

	private void InfiniteLogging()
	{
		while (true)
		{
			// Entries queued before the abort are written first.
			if (_abortLogging && (_logQueue == null || _logQueue.Count == 0))
			{
				// Written through the still-open stream just before it closes; the blank
				// _currentLogFile then makes the next LogToFile reopen the file.
				LogToFile("Logging aborted");
				if (_logStream != null)
				{
					_logStream.Close();
					_logStream.Dispose();
					_logStream = null;
				}
				_currentLogFile = string.Empty;
				break;
			}
			try
			{
				// Blocks until AddLog or AbortLogging signals; an abort with an empty queue exits
				// on the next pass.
				_newLogEntry.WaitOne();
				while (_logQueue != null && _logQueue.Count > 0)
				{
					var logEntry = _logQueue.Dequeue() as LogEntry;
					if (logEntry != null)
					{
						var message = $"[{logEntry.CreatedWhen.ToString("HH:mm:ss.fff")}] {logEntry.Message}. {logEntry.Details}";
						if (System.Diagnostics.Debugger.IsAttached)
						{
							Console.WriteLine(message);
						}
						LogToFile(message);
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("Critical logging problem. " + ex.Message + " " + ex.StackTrace);
			}
		}
	}

	private string GetCurrentLogPath()
	{
		// One file per local calendar day, so a write after midnight switches to a new file.
		return Path.Combine(_logRootPath, DateTime.Now.ToString("yyyy-MM-dd") + ".log");
	}

	private void LogToFile(string message)
	{
		string logFileName = string.Empty;

		try
		{
			logFileName = GetCurrentLogPath();
			// Double-checked: the outer test avoids locking on every write, and the inner one
			// stops two callers from both reopening the file.
			if (logFileName != _currentLogFile)
			{
				lock (_logStreamSync)
				{
					if (logFileName != _currentLogFile)
					{
						if (_logStream != null)
						{
							_logStream.Close();
							_logStream.Dispose();
						}

						// Append keeps the day's earlier entries, and AutoFlush puts each line on
						// disk at once.
						_logStream = new StreamWriter(File.Open(logFileName, FileMode.Append, FileAccess.Write, FileShare.Read));
						_logStream.AutoFlush = true;

						_currentLogFile = logFileName;
					}
				}
			}

			//write the message
			if (_logStream != null)
				_logStream.WriteLine(message);
		}
		catch (Exception ex)
		{
			Console.WriteLine("Unable to write to log file " + logFileName + ". " + GetExceptionDetails(ex));
		}
	}

	private static string GetExceptionDetails(Exception ex)
	{
		var sb = new StringBuilder();
		while (ex != null)
		{
			sb.AppendLine(ex.Message);
			sb.AppendLine("Stack: " + ex.StackTrace);
			ex = ex.InnerException;
		}
		return sb.ToString();
	}

	public void AddLog(LogLevel level, string message, string details = null)
	{
		// While logging is disabled or aborted, entries are dropped, not held for later.
		if (!IsEnabled || _abortLogging)
		{
			return;
		}

		var logEntry = new LogEntry()
		{
			Level = level,
			Message = message,
			Details = details,
		};

		if (level <= LogLevel)
		{
			if (_logQueue == null)
			{
				//it's not initialized first time when entry is written
				lock (_logSync)
				{
					//double lock
					if (_logQueue == null)
					{
						_logRootPath = Path.Combine(ProductData.PelmenexProgramDataRoot, "VhLogs");

						if (!Directory.Exists(_logRootPath))
						{
							Directory.CreateDirectory(_logRootPath);
						}
						else
						{
							// Cleanup runs only when the folder already existed, during first
							// setup.
							CleanupOldLogs(5);
						}

						_logQueue = Queue.Synchronized(new Queue());
						//start a log processing job
						_loggingTask = Task.Run(() => InfiniteLogging());
					}
				}
			}

			//enqueue an entry
			_logQueue.Enqueue(logEntry);
			_newLogEntry.Set();
		}
	}

	private void CleanupOldLogs(int days)
	{
		var files = new DirectoryInfo(_logRootPath).GetFiles();
		// With days 5, a file last written six days ago falls before the border and is deleted.
		var border = DateTime.Now.AddDays(-1 * days);
		var delete = files.Where(item => item.LastWriteTime < border);
		foreach (var f in delete)
		{
			f.Delete();
		}
	}

	#region extension methods per Log Level

	public void LogDebug(string message, string details = null)
	{
		AddLog(LogLevel.Debug, message, details);
	}

	public void LogInfo(string message, string details = null)
	{
		AddLog(LogLevel.Information, message, details);
	}

	public void LogError(string message, string details)
	{
		AddLog(LogLevel.Error, message, details);
		// Wraps message and details in a new Exception so that ExceptionOccured handlers get an
		// exception.
		Exception ex = new Exception(message + " " + details);
		ExceptionOccured?.Invoke(this, new ExceptionOccuredEventArgs(ex));
	}

	public void LogError(string message, Exception ex)
	{
		AddLog(LogLevel.Error, message, GetExceptionDetails(ex));
		ExceptionOccured?.Invoke(this, new ExceptionOccuredEventArgs(ex));
	}

	public void LogFatalError(string message, string details)
	{
		AddLog(LogLevel.FatalError, message, details);
		ExceptionOccured?.Invoke(this, new ExceptionOccuredEventArgs(new Exception(message + " " + details)));
	}

	public void LogFatalError(string message, Exception ex)
	{
		AddLog(LogLevel.FatalError, message, GetExceptionDetails(ex));
		ExceptionOccured?.Invoke(this, new ExceptionOccuredEventArgs(ex));
	}

	#endregion
}
