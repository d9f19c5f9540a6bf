using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using SylaDor.Entities.Base;

namespace SylaDor.Entities.IM
{
    /// <summary>
    /// Reads IM events (YMSG, XMPP, MSN, ICQ) from an XML export into timeline events.
    /// </summary>
    public class ProtocolIM : Protocol
    {
        /// <summary>
        /// Processes the protocol from XmlNode and adds all events to the list of result
        /// </summary>
        /// <param name="result">List of result</param>
        /// <param name="protocol">Root element that contains all events</param>
        /// <param name="log">Log for errors encountered</param>
        public static void Process(List<Event> result, BackgroundWorker worker, string personGuid, XElement protocol, Log log)
        {
            log.AddMessage("Processing IM protocol.", LogLineInfo.FromXElement(protocol));

            var protocolType = (ProtocolType)Enum.Parse(typeof(ProtocolType), protocol.Attribute("type").Value);
            foreach (var node in GetEvents(protocol, log))
            {
                var evt = new EventIM();
                ReadValidity(evt, node, log);

                foreach (var e in node.Elements("part"))
                {
                    if (!TestAttribute(e, "type", "event/part", log)) continue;
                    if (!TestAttribute(e, "direction", "event/part", log)) continue;
                    if (!TestAttribute(e, "time", "event/part", log)) continue;

                    ConversationPartType type;
                    if (!Enum.TryParse(e.Attribute("type").Value, out type))
                    {
                        evt.MalformedEventReason.Add(log.AddMessage("Couldn't parse attribute 'type' in 'event/part' tag.",
                            LogLineInfo.FromXElement(e), LogMessagePriority.Warning));
                        continue;
                    }

                    FlowDirection direction;
                    if (!Enum.TryParse(e.Attribute("direction").Value, out direction))
                    {
                        evt.MalformedEventReason.Add(log.AddMessage("Couldn't parse attribute 'direction' in 'event/part' tag.",
                            LogLineInfo.FromXElement(e), LogMessagePriority.Warning));
                        continue;
                    }

                    DateTime timestamp;
                    if (!DateTime.TryParse(e.Attribute("time").Value, out timestamp))
                    {
                        evt.MalformedEventReason.Add(log.AddMessage("Couldn't parse attribute 'time' in 'event/part' tag.",
                            LogLineInfo.FromXElement(e), LogMessagePriority.Warning));
                        continue;
                    }

                    evt.ConversationParts.Add(new IMConversationPart()
                    {
                        Type = type,
                        FlowDirection = direction,
                        Timestamp = timestamp,
                        Content = e.Value
                    });
                }

                // The parts give the event its place on the timeline.
                if (evt.ConversationParts.Count == 0)
                {
                    log.AddMessage("Tag 'event' doesn't contain any readable 'part' tag. Skipping the event.", LogLineInfo.FromXElement(node), LogMessagePriority.Warning);
                    continue;
                }

                evt.ProtocolType = protocolType;
                evt.PersonGUID = personGuid;
                evt.TimeBegin = evt.ConversationParts.First().Timestamp;
                evt.TimeEnd = evt.ConversationParts.Last().Timestamp;

                result.Add(evt);
            }
        }
    }
}
