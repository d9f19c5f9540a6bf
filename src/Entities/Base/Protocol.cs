using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SylaDor.Entities.Base
{
    /// <summary>
    /// Checks shared by the readers of the protocols of an export.
    /// </summary>
    public abstract class Protocol
    {
        /// <summary>
        /// Gives the 'event' tags of an IM or e-mail protocol, logging a warning when there are none.
        /// </summary>
        protected static List<XElement> GetEvents(XElement protocol, Log log)
        {
            var events = protocol.Elements("event").ToList();
            if (events.Count == 0)
            {
                log.AddMessage("There are no 'event' tags. Skipping the protocol.", LogLineInfo.FromXElement(protocol), LogMessagePriority.Warning);
            }
            return events;
        }

        /// <summary>
        /// Logs a warning and returns false when node has no child element called name.
        /// </summary>
        protected static bool TestElement(XElement node, string name, Log log)
        {
            if (node.Element(name) == null)
            {
                log.AddMessage(string.Format("Tag '{0}' doesn't contain tag '{1}'. Skipping the event.", node.Name, name),
                    LogLineInfo.FromXElement(node), LogMessagePriority.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Logs a warning and returns false when element has no such attribute; tag names the
        /// element in the message, e.g. "event/request".
        /// </summary>
        protected static bool TestAttribute(XElement element, string attribute, string tag, Log log)
        {
            if (element.Attribute(attribute) == null)
            {
                log.AddMessage(string.Format("Tag '{0}' doesn't contain attribute '{1}'.", tag, attribute),
                    LogLineInfo.FromXElement(element), LogMessagePriority.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets State from the 'validity' attribute of an IM or e-mail event: "malformed" and
        /// "crypto" mark it malformed and keep its XML; a missing attribute is a reason.
        /// </summary>
        protected static void ReadValidity(Event evt, XElement node, Log log)
        {
            var validity = node.Attribute("validity");
            if (validity == null)
            {
                evt.MalformedEventReason.Add(log.AddMessage("Tag 'event' doesn't contain attribute validity!", LogLineInfo.FromXElement(node), LogMessagePriority.Warning));
            }
            else if (validity.Value == "malformed" || validity.Value == "crypto")
            {
                evt.State = EventState.Malformed;
                evt.MalformedEventContent = node.ToString();
            }
        }
    }
}
