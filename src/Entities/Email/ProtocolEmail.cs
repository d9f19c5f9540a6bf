using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Linq;
using SylaDor.Entities.Base;

namespace SylaDor.Entities.Email
{
    /// <summary>
    /// Reads e-mail events (SMTP, IMAP, POP3) from an XML export into timeline events.
    /// </summary>
    public class ProtocolEmail : Protocol
    {
        /// <summary>
        /// Processes the protocol from XmlNode and adds all events to the list of result
        /// </summary>
        /// <param name="result">List of result</param>
        /// <param name="protocol">Root element that contains all events</param>
        /// <param name="log">Log for errors encountered</param>
        public static void Process(List<Event> result, BackgroundWorker worker, string personGuid, XElement protocol, Log log)
        {
            log.AddMessage("Processing e-mail protocol.", LogLineInfo.FromXElement(protocol));

            var protocolType = (ProtocolType)Enum.Parse(typeof(ProtocolType), protocol.Attribute("type").Value);
            foreach (var node in GetEvents(protocol, log))
            {
                var evt = new EventEmail();
                ReadValidity(evt, node, log);

                // The header's time is the event's only place on the timeline.
                if (!TestElement(node, "header", log)) continue;
                var header = node.Element("header");
                if (!TestAttribute(header, "time", "event/header", log)) continue;

                DateTime timestamp;
                if (!DateTime.TryParse(header.Attribute("time").Value, out timestamp))
                {
                    log.AddMessage("Couldn't parse attribute 'time' in 'event/header' tag. Skipping the event.",
                        LogLineInfo.FromXElement(header), LogMessagePriority.Warning);
                    continue;
                }

                evt.From = (string)header.Attribute("from");
                evt.To = (string)header.Attribute("to");
                evt.Subject = (string)header.Attribute("subject");

                foreach (var e in node.Elements("body"))
                {
                    if (!TestAttribute(e, "type", "event/body", log)) continue;
                    if (!TestAttribute(e, "file", "event/body", log)) continue;

                    evt.Bodies.Add(new EmailBody()
                    {
                        ContentType = e.Attribute("type").Value,
                        File = e.Attribute("file").Value,
                        EventEmail = evt
                    });
                }

                evt.ProtocolType = protocolType;
                evt.PersonGUID = personGuid;
                evt.TimeBegin = timestamp;
                evt.TimeEnd = timestamp;

                result.Add(evt);
            }
        }
    }
}
