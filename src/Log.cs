using System.Collections.Generic;

namespace SylaDor
{
    /// <summary>
    /// Messages and separators written while files are read, in order.
    /// </summary>
    public class Log
    {
        public List<LogEntry> Entries { get; private set; }

        public Log()
        {
            this.Entries = new List<LogEntry>();
        }

        /// <summary>
        /// Adds a message and returns it, so that an event can keep it as a reason.
        /// </summary>
        public LogMessage AddMessage(string message, LogLineInfo lineInfo, LogMessagePriority priority = LogMessagePriority.Info)
        {
            var entry = new LogMessage(message, lineInfo, priority);
            this.Entries.Add(entry);
            return entry;
        }

        public void AddSeparator(LogSeparatorType type)
        {
            this.Entries.Add(new LogSeparator(type));
        }
    }
}
