using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SylaDor.Entities.Base;
using SylaDor.Entities.Email;
using SylaDor.Entities.Http;
using SylaDor.Entities.IM;
using Xunit;

namespace SylaDor.Tests
{
    /// <summary>
    /// What the protocol readers do with events that they can't read whole.
    /// </summary>
    public class ProtocolTest
    {
        private const string Src = "<src version='4' port='1'>192.0.2.10</src>";
        private const string Dst = "<dst version='4' port='80'>198.51.100.7</dst>";
        private const string Request = "<request method='GET' time='2012-03-05T10:15:00' url='http://example.com/'/>";
        private const string Response = "<response time='2012-03-05T10:15:01' type='text/html' length='5' file='a.html' url='http://example.com/'/>";

        private readonly Log log = new Log();

        private List<Event> Read(Action<List<Event>, XElement> process, string type, params string[] events)
        {
            var protocol = XElement.Parse("<protocol type='" + type + "'>" + string.Concat(events) + "</protocol>", LoadOptions.SetLineInfo);
            var result = new List<Event>();
            process(result, protocol);
            return result;
        }

        private List<Event> ReadHttp(params string[] events)
        {
            return this.Read((r, p) => ProtocolHttp.Process(r, null, "p", p, this.log), "HTTP", events);
        }

        private List<Event> ReadIM(params string[] events)
        {
            return this.Read((r, p) => ProtocolIM.Process(r, null, "p", p, this.log), "ICQ", events);
        }

        private List<Event> ReadEmail(params string[] events)
        {
            return this.Read((r, p) => ProtocolEmail.Process(r, null, "p", p, this.log), "EmailImap", events);
        }

        private int Warnings
        {
            get { return this.log.Entries.OfType<LogMessage>().Count(m => m.Priority == LogMessagePriority.Warning); }
        }

        [Fact]
        public void HttpEventWithoutValidityIsKeptWithAReason()
        {
            var evt = Assert.Single(this.ReadHttp("<event>" + Src + Dst + Request + Response + "</event>"));

            Assert.Equal(EventState.Valid, evt.State);
            Assert.Contains("validity", Assert.Single(evt.MalformedEventReason).Message);
        }

        [Fact]
        public void MalformedHttpEventKeepsItsContentWithoutSrcAndDst()
        {
            var evt = Assert.Single(this.ReadHttp(
                "<event validity='malformed'>" + Request + Response + "</event>",
                "<event validity='crypto'>" + Src + Dst + Request + Response + "</event>"));

            Assert.Equal(EventState.Malformed, evt.State);
            Assert.Contains("<request", evt.MalformedEventContent);
            Assert.DoesNotContain("<src", evt.MalformedEventContent);
            Assert.DoesNotContain("<dst", evt.MalformedEventContent);
            Assert.Equal(1, this.Warnings);
        }

        [Fact]
        public void HttpEventsWithoutSrcOrPairsAreDropped()
        {
            Assert.Empty(this.ReadHttp(
                "<event validity='valid'>" + Dst + Request + Response + "</event>",
                "<event validity='valid'>" + Src + Dst + "</event>",
                "<event validity='valid'/>"));
            Assert.Equal(3, this.Warnings);
        }

        [Fact]
        public void HttpEventWithAnUnparsableIpOrTagIsKeptWithReasons()
        {
            var evt = (EventHttp)Assert.Single(this.ReadHttp(
                "<event validity='valid'><src version='4' port='1'>not an ip</src>" + Dst + Request + Response + "<cookie/></event>"));

            Assert.Null(evt.SrcIp);
            Assert.Equal(2, evt.MalformedEventReason.Count);
            Assert.Equal(LogMessagePriority.Info, evt.MalformedEventReason[1].Priority);
        }

        [Fact]
        public void UnparsableRequestIsSkippedAndTheResponseGivesTheTime()
        {
            var evt = (EventHttp)Assert.Single(this.ReadHttp(
                "<event validity='valid'>" + Src + Dst + Request.Replace("GET", "get") + Response + "</event>"));

            var pair = Assert.Single(evt.RequestResponsePairs);
            Assert.Null(pair.Request);
            Assert.Same(evt, pair.Response.EventHttp);
            Assert.Equal(new DateTime(2012, 3, 5, 10, 15, 1), evt.TimeBegin);
            Assert.Equal(evt.TimeBegin, evt.TimeEnd);
            Assert.Contains("method", Assert.Single(evt.MalformedEventReason).Message);
        }

        [Fact]
        public void ImPartsThatDontParseAreSkippedWithReasons()
        {
            var evt = (EventIM)Assert.Single(this.ReadIM(
                "<event validity='valid'>" +
                "<part type='Message' direction='Up' time='2012-03-05T10:20:00'>Hi</part>" +
                "<part type='Shout' direction='Up' time='2012-03-05T10:20:01'>a</part>" +
                "<part type='Message' direction='Sideways' time='2012-03-05T10:20:02'>b</part>" +
                "<part type='Message' direction='Down' time='yesterday'>c</part>" +
                "<part type='Message' direction='Down'>d</part>" +
                "</event>"));

            Assert.Equal("Hi", Assert.Single(evt.ConversationParts).Content);
            Assert.Equal(3, evt.MalformedEventReason.Count);
            Assert.Equal(evt.TimeBegin, evt.TimeEnd);
            Assert.Equal(ProtocolType.ICQ, evt.ProtocolType);
        }

        [Fact]
        public void ImEventWithoutPartsIsSkippedAndAMalformedOneKept()
        {
            var result = this.ReadIM(
                "<event validity='valid'><part type='Message' direction='Up' time='never'>Hi</part></event>",
                "<event validity='malformed'><part type='Message' direction='Up' time='2012-03-05T10:20:00'>Hi</part></event>");

            var evt = Assert.Single(result);
            Assert.Equal(EventState.Malformed, evt.State);
            Assert.Contains("<part", evt.MalformedEventContent);
            Assert.Equal(2, this.Warnings);
        }

        [Fact]
        public void EmailEventsWithoutAReadableHeaderTimeAreSkipped()
        {
            var result = this.ReadEmail(
                "<event validity='valid'><body type='text/plain' file='b.txt'/></event>",
                "<event validity='valid'><header from='a@example.com'/></event>",
                "<event validity='valid'><header time='soon'/></event>",
                "<event><header time='2012-03-05T11:00:00'/><body type='text/plain'/><body type='text/html' file='b.html'/></event>");

            var evt = (EventEmail)Assert.Single(result);
            Assert.Equal("b.html", Assert.Single(evt.Bodies).File);
            Assert.Single(evt.MalformedEventReason);
            Assert.Equal(5, this.Warnings);
        }

        [Fact]
        public void ProtocolWithoutEventsIsSkippedWithAWarning()
        {
            Assert.Empty(this.ReadHttp());
            Assert.Empty(this.ReadIM());
            Assert.Empty(this.ReadEmail());
            Assert.Equal(3, this.Warnings);
        }
    }
}
