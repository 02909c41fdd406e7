using OcaLogger;

namespace OcaLogger
{
	/// <summary>
	/// ILogger is the interface definition for classes which are to become part of the logging 
	/// system. The classes constructors should set their default log level to 'Warning'.
	/// This allows them to output messages at the appropriate level.
	/// </summary>
	public interface ILogger
	{
		/// <summary>
		/// Passes the specified message to the Logger class which then processes the message appropriately.
		/// </summary>
		/// <param name="message">The <see cref="LogEntry"/>.</param>
		void NewMessage(LogEntry message);
		
		/// <summary>
		/// Gets/Sets the log level for the logger.
		/// </summary>
		LogLevel LogLevel { get; set; }
	}
}
