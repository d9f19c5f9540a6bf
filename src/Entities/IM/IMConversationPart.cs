using System;

namespace SylaDor.Entities.IM
{
    /// <summary>
    /// One part of an IM conversation, from an 'event/part' tag.
    /// </summary>
    public class IMConversationPart
    {
        public ConversationPartType Type { get; set; }

        /// <summary>
        /// Up is sent by the person, Down received
        /// </summary>
        public FlowDirection FlowDirection { get; set; }

        public DateTime Timestamp { get; set; }

        /// <summary>
        /// Text of the part, e.g. the message
        /// </summary>
        public string Content { get; set; }
    }
}
