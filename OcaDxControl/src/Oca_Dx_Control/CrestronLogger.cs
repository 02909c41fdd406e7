/*
 * Sends OCA log entries to the Crestron console. An entry is printed with its time of day, level
 * and text only when its level is at or below the configured level, which starts at Error.
 */
using Crestron.SimplSharp;
using OcaLogger;

namespace Oca_Dx_Control
{
    public class CrestronLogger : ILogger
    {
        private OcaLogger.LogLevel m_logLevel = LogLevel.Error;
        
        public OcaLogger.LogLevel LogLevel
        {
            get { return m_logLevel; }
            set { m_logLevel = value; }
        }

        public void NewMessage(LogEntry message)
        {
            if (message.MessageLevel <= m_logLevel)
            {
                CrestronConsole.PrintLine(message.MessageDate.ToString("HH:mm:ss") + " " + message.MessageLevel + ": " + message.MessageText, (uint)message.MessageLevel);
            };
        }
    }
}
