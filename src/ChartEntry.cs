/*
 * Pairs one protocol with its event count and derives the display values on every read. The brush
 * and the name each come from one of two converter instances that all entries share, and nothing
 * is cached.
 */
using SylaDor.Entities.Base;
using SylaDor.ValueConverters;
using System.Windows.Media;
using System;
using System.Globalization;

namespace SylaDor {
	public struct ChartEntry {
		public ProtocolType ProtocolType { get; private set; }
		public SolidColorBrush ProtocolBrush { get { return (SolidColorBrush)colorConverter.Convert(ProtocolType, typeof(string), null, CultureInfo.InvariantCulture); } }
		public string ProtocolString { get { return (string)stringConverter.Convert(ProtocolType, typeof(string), null, CultureInfo.InvariantCulture); } }
		/// <summary>
		/// Built from ProtocolString and EventsCount: with a count of 5 the label is the protocol's
		/// name followed by " (5)".
		/// </summary>
		public string ChartLabel { get { return string.Format("{0} ({1})", ProtocolString, EventsCount); } }

		public int EventsCount { get; private set; }

		/// <summary>
		/// Chaining to this() zero-fills the struct so its auto-properties can be assigned inside
		/// the constructor.
		/// </summary>
		public ChartEntry(ProtocolType protocol, int eventsCount) : this() {
			ProtocolType = protocol;
			EventsCount = eventsCount;
		}


		/// <summary>
		/// Static, so one converter of each kind serves every entry.
		/// </summary>
		static ProtocolTypeToSolidBrushConverter colorConverter = new ProtocolTypeToSolidBrushConverter();
		static ProtocolTypeToStringConverter stringConverter = new ProtocolTypeToStringConverter();
	}
}
