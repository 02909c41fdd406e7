using System;

namespace OcaLogger
{
	/// <summary>
	/// Hands each message to the logger that SetLogger installed. Nothing is logged while none is.
	/// </summary>
	public static class Logger
	{
		private static ILogger m_logger;

		public static void SetLogger(ILogger logger)
		{
			m_logger = logger;
		}

		public static void setLogLevel(LogLevel level)
		{
			if (m_logger != null)
			{
				m_logger.LogLevel = level;
			}
		}

		public static void Log(LogLevel level, string text)
		{
			ILogger logger = m_logger;
			if (logger != null)
			{
				logger.NewMessage(new LogEntry(level, text));
			}
		}
	}

	/// <summary>
	/// One log message, stamped with the time it was made.
	/// </summary>
	public class LogEntry
	{
		public LogEntry(LogLevel level, string text)
		{
			MessageLevel = level;
			MessageDate = DateTime.Now;
			MessageText = text;
		}

		public LogLevel MessageLevel { get; private set; }

		public DateTime MessageDate { get; private set; }

		public string MessageText { get; private set; }
	}
}
