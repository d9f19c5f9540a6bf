using System;
using System.Collections.Generic;

namespace SylaDor.Entities.Base
{
    /// <summary>
    /// One event of an export, placed on the timeline between TimeBegin and TimeEnd.
    /// </summary>
    public abstract class Event
    {
        /// <summary>
        /// Valid or malformed, from the 'validity' attribute
        /// </summary>
        public EventState State { get; set; }

        /// <summary>
        /// Protocol the event was captured in
        /// </summary>
        public ProtocolType ProtocolType { get; set; }

        /// <summary>
        /// GUID of the person the event belongs to
        /// </summary>
        public string PersonGUID { get; set; }

        /// <summary>
        /// Start of the event
        /// </summary>
        public DateTime TimeBegin { get; set; }

        /// <summary>
        /// End of the event
        /// </summary>
        public DateTime TimeEnd { get; set; }

        /// <summary>
        /// Export file the event was read from
        /// </summary>
        public LoadedFile FileOfOrigin { get; set; }

        /// <summary>
        /// Log messages telling what could not be read; never null
        /// </summary>
        public List<LogMessage> MalformedEventReason { get; private set; }

        /// <summary>
        /// Raw XML of a malformed event
        /// </summary>
        public string MalformedEventContent { get; set; }

        protected Event()
        {
            this.MalformedEventReason = new List<LogMessage>();
        }
    }
}
