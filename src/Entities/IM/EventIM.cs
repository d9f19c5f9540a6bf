using System.Collections.Generic;
using SylaDor.Entities.Base;

namespace SylaDor.Entities.IM
{
    /// <summary>
    /// An IM conversation: its parts in the order of the export.
    /// </summary>
    public class EventIM : Event
    {
        public List<IMConversationPart> ConversationParts { get; private set; }

        public EventIM()
        {
            this.ConversationParts = new List<IMConversationPart>();
        }
    }
}
