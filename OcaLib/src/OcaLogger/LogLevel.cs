using OcaLogger;

namespace OcaLogger
{
	/// <summary>
	/// Log levels for ILogger implementations.
	/// </summary>
	public enum LogLevel
	{
		ERROR = 1,
		WARNING = 2,
		INFO = 3,
		DEBUG = 4,
		Error = ERROR,
		Normal = INFO,
		Debug = DEBUG
	}
}
