using System.Collections.Generic;
using SylaDor.Entities.Base;

namespace SylaDor.Entities.Email
{
    /// <summary>
    /// An e-mail: its header and bodies.
    /// </summary>
    public class EventEmail : Event
    {
        public string From { get; set; }
        public string To { get; set; }
        public string Subject { get; set; }
        public List<EmailBody> Bodies { get; private set; }

        public EventEmail()
        {
            this.Bodies = new List<EmailBody>();
        }
    }
}
