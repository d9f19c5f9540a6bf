/*
 * Turns the event elements of an HTTP protocol XML element into EventHttp objects and appends them
 * to the caller's list. For each event it records validity, requires src and dst children, and
 * then reads every child: addresses and ports, requests and responses. Each child is parsed
 * attribute by attribute, and each failure is logged and added to the event's malformed reasons.
 * Parsed requests and responses are handed to the event for pairing, and the pairs supply the
 * event's begin and end times. Events that have no children, lack src or dst, or end up with no
 * pairs are logged or dropped and never reach the result list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SylaDor.Entities.Base;
using System.Net;
using System.Xml;
using System.ComponentModel;

namespace SylaDor.Entities.Http
{
    public class ProtocolHttp : Protocol
    {
        /// <summary>
        /// Processes the protocol from XmlNode and adds all events to the list of result
        /// </summary>
        /// <param name="result">List of result</param>
        /// <param name="protocol">Root element that contains all events</param>
        /// <param name="log">Log for errors encountered</param>
        public static void Process(List<Event> result, BackgroundWorker worker, string personGuid, XElement protocol, Log log)
        {
            log.AddMessage("Processing HTTP protocol.", LogLineInfo.FromXElement(protocol));

            #region Get single events

            // Each yielded event element is processed on its own, so one bad event only drops or
            // flags itself and does not stop the loop.
            foreach (var node in GetEvents(protocol, log))
            {
                // Requests and responses go into separate lists, so how they are interleaved among
                // the children is lost; only the order within each list is kept for pairing.
                var evt = new EventHttp();
                var requests = new List<HttpRequest>();
                var responses = new List<HttpResponse>();

                //Set valid or malformed
                if (node.Attribute("validity") == null)
                {
                    // A missing validity attribute leaves State at whatever EventHttp holds by
                    // default, and the event is still processed.
                    evt.MalformedEventReason.Add(log.AddMessage("Tag 'event' doesn't contain attribute validity!", LogLineInfo.FromXElement(node), LogMessagePriority.Warning));
                }
                else
                {
                    switch (node.Attribute("validity").Value)
                    {
                        // Both 'malformed' and 'crypto' mark the event malformed; any other value,
                        // including an empty one, counts as valid.
                        case "malformed":
                        case "crypto":
                            evt.State = EventState.Malformed;

                            // A copy is edited so that removing src and dst does not alter node,
                            // whose src and dst children are still read below; the stored text is
                            // the event without its address tags.
                            XElement clone = new XElement(node);
                            clone.Element("src")?.Remove();
                            clone.Element("dst")?.Remove();
                            evt.MalformedEventContent = clone.ToString();
                            break;
                        default:
                            evt.State = EventState.Valid;
                            break;
                    }
                }

                //Check if event has children
                if (!node.HasElements)
                {
                    // A childless event is dropped here, before the src and dst tests, so it is
                    // never added to result.
                    log.AddMessage("Tag 'event' doesn't contain any children. Skipping the event.", LogLineInfo.FromXElement(node), LogMessagePriority.Warning);
                    continue;
                }

                // When TestElement returns false for src or dst, the whole event is dropped,
                // unlike the per-child failures below.
                if (!TestElement(node, "src", log)) continue;
                if (!TestElement(node, "dst", log)) continue;

                #region Get event details

                // Tag names are compared after ToLower, so 'SRC' and 'src' take the same branch.
                // Inside the switch, continue moves on to the next child element, so a failed
                // child is left out but the event itself is kept and reaches result if it gets
                // pairs.
                foreach (var e in node.Elements())
                {
                    switch (e.Name.ToString().ToLower())
                    {
                        //src
                        case "src":
                            // TryParse writes straight into the event field; on failure the field
                            // is left null and version and port are not read.
                            if (!IPAddress.TryParse(e.Value, out evt.SrcIp))
                            {
                                evt.MalformedEventReason.Add(log.AddMessage("Couldn't parse IP address in 'event/src' tag. Skipping the event.",
                                    LogLineInfo.FromXElement(e), LogMessagePriority.Warning));
                                continue;
                            }
                            // Version and port are stored as the raw attribute strings with no
                            // numeric check, and a later src child overwrites earlier values.
                            if (!TestAttribute(e, "version", "event/src", log)) continue;
                            if (!TestAttribute(e, "port", "event/src", log)) continue;
                            evt.SrcIpVersion = e.Attribute("version").Value;
                            evt.SrcIpPort = e.Attribute("port").Value;
                            break;
                        //dst
                        case "dst":
                            if (!IPAddress.TryParse(e.Value, out evt.DstIp))
                            {
                                evt.MalformedEventReason.Add(log.AddMessage("Couldn't parse IP address in 'event/dst' tag. Skipping the event.",
                                    LogLineInfo.FromXElement(e), LogMessagePriority.Warning));
                                continue;
                            }
                            if (!TestAttribute(e, "version", "event/dst", log)) continue;
                            if (!TestAttribute(e, "port", "event/dst", log)) continue;
                            evt.DstIpVersion = e.Attribute("version").Value;
                            evt.DstIpPort = e.Attribute("port").Value;
                            break;
                        //request
                        case "request":
                            // All three attributes are tested before any is parsed, so a request
                            // missing any of them is skipped before a parse message can be logged.
                            if (!TestAttribute(e, "method", "event/request", log)) continue;
                            if (!TestAttribute(e, "time", "event/request", log)) continue;
                            if (!TestAttribute(e, "url", "event/request", log)) continue;

                            HttpVerb method;
                            // Enum.TryParse here is case-sensitive and also accepts numeric
                            // strings, so '1' yields whichever HttpVerb has that value.
                            if (!Enum.TryParse(e.Attribute("method").Value, out method))
                            {
                                evt.MalformedEventReason.Add(log.AddMessage("Couldn't parse attribute 'method' in 'event/request' tag.",
                                    LogLineInfo.FromXElement(e), LogMessagePriority.Warning));
                                continue;
                            }

                            DateTime timestamp;
                            // DateTime.TryParse uses the current culture, so the same time string
                            // may parse differently under different regional settings.
                            if (!DateTime.TryParse(e.Attribute("time").Value, out timestamp))
                            {
                                evt.MalformedEventReason.Add(log.AddMessage("Couldn't parse attribute 'time' in 'event/request' tag.",
                                    LogLineInfo.FromXElement(e), LogMessagePriority.Warning));
                                continue;
                            }

                            Uri url;
                            // RelativeOrAbsolute lets a path such as '/index.html' through as a
                            // relative Uri, as well as full URLs.
                            if (!Uri.TryCreate(e.Attribute("url").Value, UriKind.RelativeOrAbsolute, out url))
                            {
                                evt.MalformedEventReason.Add(log.AddMessage("Couldn't parse attribute 'url' in 'event/request' tag.",
                                    LogLineInfo.FromXElement(e), LogMessagePriority.Warning));
                                continue;
                            }

                            // IsWebrequest is not set and stays false for every parsed request.
                            var request = new HttpRequest()
                            {
                                Method = method,
                                Timestamp = timestamp,
                                Uri = url
                            };
                            requests.Add(request);

                            break;
                        //response
                        case "response":
                            if (!TestAttribute(e, "time", "event/response", log)) continue;
                            if (!TestAttribute(e, "type", "event/response", log)) continue;
                            if (!TestAttribute(e, "length", "event/response", log)) continue;
                            if (!TestAttribute(e, "file", "event/response", log)) continue;
                            if (!TestAttribute(e, "url", "event/response", log)) continue;

                            DateTime responseTimestamp;
                            if (!DateTime.TryParse(e.Attribute("time").Value, out responseTimestamp))
                            {
                                evt.MalformedEventReason.Add(log.AddMessage("Couldn't parse attribute 'time' in 'event/response' tag.",
                                    LogLineInfo.FromXElement(e), LogMessagePriority.Warning));
                                continue;
                            }

                            int length;
                            // The length must fit an int, so a value above 2147483647 or a decimal
                            // such as '12.5' fails and the response is left out.
                            if (!int.TryParse(e.Attribute("length").Value, out length))
                            {
                                evt.MalformedEventReason.Add(log.AddMessage("Couldn't parse attribute 'length' in 'event/response' tag.",
                                    LogLineInfo.FromXElement(e), LogMessagePriority.Warning));
                                continue;
                            }

                            Uri responseUrl;
                            if (!Uri.TryCreate(e.Attribute("url").Value, UriKind.RelativeOrAbsolute, out responseUrl))
                            {
                                evt.MalformedEventReason.Add(log.AddMessage("Couldn't parse attribute 'url' in 'event/response' tag.",
                                    LogLineInfo.FromXElement(e), LogMessagePriority.Warning));
                                continue;
                            }

                            // MimeType and File are copied unchecked; File is later resolved by
                            // HttpResponse.FullFilePath, which throws when it points outside the
                            // capture directory.
                            var response = new HttpResponse()
                            {
                                IsWebresponse = false,
                                Timestamp = responseTimestamp,
                                MimeType = e.Attribute("type").Value,
                                Length = length,
                                File = e.Attribute("file").Value,
                                Uri = responseUrl
                            };
                            // Only responses that carry an archive attribute are marked as web
                            // responses, and that attribute's value is kept as the archive name.
                            if (e.Attribute("archive") != null)
                            {
                                response.IsWebresponse = true;
                                response.Archive = e.Attribute("archive").Value;
                            }

                            responses.Add(response);

                            break;
                        default:
                            // An unknown tag is logged at Info and counted as a malformed reason,
                            // but State is not changed and the event is kept.
                            evt.MalformedEventReason.Add(log.AddMessage(string.Format("Found unknown tag '{0}' in 'event'. Ignoring the tag.", e.Name),
                                    LogLineInfo.FromXElement(e), LogMessagePriority.Info));
                            break;
                    }
                }
                #endregion

                // Type and owner are set only after all children are read, and only for events
                // that passed the src and dst checks.
                evt.ProtocolType = ProtocolType.HTTP;
                evt.PersonGUID = personGuid;

                #region Pair requests and responses

                // Pairing is attempted when either list has entries, so requests without
                // responses, or the reverse, still reach SetRequestResponsePairs.
                if (requests.Count > 0 || responses.Count > 0)
                {
                    evt.SetRequestResponsePairs(evt, requests, responses);
                }

                #endregion

                #region Estimate timestamp
                // An event without pairs has no usable time and is dropped in the else branch, so
                // only events with time information reach result.
                if (evt.RequestResponsePairs != null && evt.RequestResponsePairs.Count > 0)
                {
                    try
                    {
                        // Begin is the earliest request time and end the latest response time;
                        // each aggregate has its own try, so if one throws, the other bound can
                        // still be set.
                        evt.TimeBegin = evt.RequestResponsePairs.Select(p => p.Request.Timestamp).Min();
                    }
                    catch (Exception) { }

                    try
                    {
                        evt.TimeEnd = evt.RequestResponsePairs.Select(p => p.Response.Timestamp).Max();
                    }
                    catch (Exception) { }

                    // Year 1 marks a time still at DateTime's default, that is, never set. If only
                    // one bound was found it is copied to the other: begin unset and end at 10:05
                    // gives begin = end = 10:05, a zero-length event.
                    if (evt.TimeBegin.Year == 1 && evt.TimeEnd.Year > 1)
                    {
                        evt.TimeBegin = evt.TimeEnd;
                    }
                    if (evt.TimeBegin.Year > 1 && evt.TimeEnd.Year == 1)
                    {
                        evt.TimeEnd = evt.TimeBegin;
                    }
                }
                else
                {
                    log.AddMessage("No time information found in HTTP event. Could not estimate position on timeline, Skipping event.", LogLineInfo.FromXElement(node), LogMessagePriority.Warning);
                    continue;
                }
                #endregion

                result.Add(evt);
            }
            #endregion

        }
    }
}
