/*
 * Models log entries as either a message or a separator under one shared base type, so a single
 * list can hold both. A message carries its text, priority and source position. The position is
 * read from an XML element when that element has line info.
 */
using System.Xml.Linq;

namespace SylaDor {
	/// <summary>
	/// Empty base whose only role is to be the common type of messages and separators.
	/// </summary>
	public class LogEntry {
	}

	public class LogMessage : LogEntry {
		public string Message { get; private set; }
		public LogMessagePriority Priority { get; private set; }
		public LogLineInfo LineInfo { get; private set; }

		public LogMessage(string message, LogLineInfo lineInfo, LogMessagePriority priority) {
			Message = message;
			Priority = priority;
			LineInfo = lineInfo;
		}
	}

	public class LogSeparator : LogEntry {
		public LogSeparatorType Type { get; private set; }

		public LogSeparator(LogSeparatorType type) {
			Type = type;
		}
	}

	public struct LogLineInfo {
		public int LineNumber { get; private set; }
		public int LinePosition { get; private set; }
		public bool HasInfo { get; private set; }

		/// <summary>
		/// Marks "no position" with -1 for both numbers and HasInfo false.
		/// </summary>
		public static LogLineInfo Empty { get { return new LogLineInfo() { LineNumber = -1, LinePosition = -1, HasInfo = false }; } }

		/// <summary>
		/// Without line info, the result has HasInfo false but both numbers stay 0 rather than -1,
		/// so callers should test HasInfo.
		/// </summary>
		public static LogLineInfo FromXElement(XElement element) {
			// XElement implements IXmlLineInfo, and it only has line info if it was loaded with
			// LoadOptions.SetLineInfo.
			System.Xml.IXmlLineInfo infoContainer = element;
			LogLineInfo value = default(LogLineInfo);
			value.HasInfo = false;
			if (infoContainer.HasLineInfo()) {
				value.LineNumber = infoContainer.LineNumber;
				value.LinePosition = infoContainer.LinePosition;
				value.HasInfo = true;
			}

			return value;
		}
	}
}
