using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SylaDor.Entities.Base;
using SylaDor.Entities.Email;
using SylaDor.Entities.Http;
using SylaDor.Entities.IM;
using Xunit;

namespace SylaDor.Tests
{
    /// <summary>
    /// Reading whole export files, as LoadFiles does for every file it is given.
    /// </summary>
    public class ReadFileTest : IDisposable
    {
        private const string Export = @"<export>
  <protocol type=""HTTP"">
    <event validity=""valid"">
      <src version=""4"" port=""49152"">192.0.2.10</src>
      <dst version=""4"" port=""80"">198.51.100.7</dst>
      <request method=""GET"" time=""2012-03-05T10:15:00"" url=""http://www.example.com/""/>
      <response time=""2012-03-05T10:15:01"" type=""text/html"" length=""512""
                file=""http/1/index.html"" url=""http://www.example.com/"" archive=""http/1/site.html""/>
      <request method=""GET"" time=""2012-03-05T10:15:02"" url=""http://www.example.com/logo.png""/>
      <response time=""2012-03-05T10:15:03"" type=""image/png"" length=""900""
                file=""http/1/logo.png"" url=""http://www.example.com/logo.png""/>
    </event>
  </protocol>
  <protocol type=""XMPP"">
    <event validity=""valid"">
      <part type=""Message"" direction=""Up"" time=""2012-03-05T10:20:00"">Are you there?</part>
      <part type=""Message"" direction=""Down"" time=""2012-03-05T10:20:30"">Yes.</part>
      <part type=""StatusChange"" direction=""Down"" time=""2012-03-05T10:21:00"">Away</part>
    </event>
  </protocol>
  <protocol type=""EmailSmtp"">
    <event validity=""valid"">
      <header from=""alice@example.com"" to=""bob@example.com"" subject=""Report"" time=""2012-03-05T11:00:00""/>
      <body type=""text/plain"" file=""smtp/1/body.txt""/>
      <body type=""text/html"" file=""smtp/1/body.html""/>
    </event>
  </protocol>
</export>";

        private readonly string directory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public ReadFileTest()
        {
            Directory.CreateDirectory(this.directory);
        }

        public void Dispose()
        {
            Directory.Delete(this.directory, true);
        }

        private LoadedFile Write(string name, string content)
        {
            var path = Path.Combine(this.directory, name);
            File.WriteAllText(path, content);
            return new LoadedFile() { FullPath = path };
        }

        [Fact]
        public void ReadFileReadsTheEventsOfEveryProtocol()
        {
            var file = this.Write("export.xml", Export);
            var result = new List<Event>();
            var log = new Log();

            OverseerApplicationViewModel.ReadFile(result, null, "person-1", file, log);

            Assert.Equal(3, result.Count);
            Assert.All(result, e =>
            {
                Assert.Same(file, e.FileOfOrigin);
                Assert.Equal("person-1", e.PersonGUID);
                Assert.Equal(EventState.Valid, e.State);
                Assert.Empty(e.MalformedEventReason);
            });

            var http = Assert.IsType<EventHttp>(result[0]);
            Assert.Equal(ProtocolType.HTTP, http.ProtocolType);
            Assert.Equal("192.0.2.10", http.SrcIp.ToString());
            Assert.Equal("80", http.DstIpPort);
            Assert.Equal(new DateTime(2012, 3, 5, 10, 15, 0), http.TimeBegin);
            Assert.Equal(new DateTime(2012, 3, 5, 10, 15, 3), http.TimeEnd);
            Assert.Equal(2, http.RequestResponsePairs.Count);
            var second = http.RequestResponsePairs[1];
            Assert.Equal("http://www.example.com/logo.png", second.Request.Uri.ToString());
            Assert.Equal("image/png", second.Response.MimeType);
            Assert.Same(http, second.EventHttp);
            Assert.Same(http, second.Response.EventHttp);
            Assert.True(http.RequestResponsePairs[0].Response.IsWebresponse);
            Assert.Equal(Path.Combine(this.directory, "http", "1", "logo.png"), second.Response.FullFilePath);

            var im = Assert.IsType<EventIM>(result[1]);
            Assert.Equal(ProtocolType.XMPP, im.ProtocolType);
            Assert.Equal(new DateTime(2012, 3, 5, 10, 20, 0), im.TimeBegin);
            Assert.Equal(new DateTime(2012, 3, 5, 10, 21, 0), im.TimeEnd);
            Assert.Equal(new[] { "Are you there?", "Yes.", "Away" }, im.ConversationParts.Select(p => p.Content));
            Assert.Equal(FlowDirection.Down, im.ConversationParts[1].FlowDirection);
            Assert.Equal(ConversationPartType.StatusChange, im.ConversationParts[2].Type);

            var email = Assert.IsType<EventEmail>(result[2]);
            Assert.Equal(ProtocolType.EmailSmtp, email.ProtocolType);
            Assert.Equal("alice@example.com", email.From);
            Assert.Equal("bob@example.com", email.To);
            Assert.Equal("Report", email.Subject);
            Assert.Equal(new DateTime(2012, 3, 5, 11, 0, 0), email.TimeBegin);
            Assert.Equal(email.TimeBegin, email.TimeEnd);
            Assert.Equal(new[] { "text/plain", "text/html" }, email.Bodies.Select(b => b.ContentType));
            Assert.Equal(Path.Combine(this.directory, "smtp", "1", "body.html"), email.Bodies[1].FullFilePath);

            Assert.Equal(LogSeparatorType.File, Assert.IsType<LogSeparator>(log.Entries[0]).Type);
            Assert.Equal(3, log.Entries.OfType<LogSeparator>().Count(s => s.Type == LogSeparatorType.Protocol));
            Assert.DoesNotContain(log.Entries.OfType<LogMessage>(), m => m.Priority != LogMessagePriority.Info);
        }

        [Fact]
        public void ReadFileLogsWhatItCannotRead()
        {
            var result = new List<Event>();

            var pcapLog = new Log();
            OverseerApplicationViewModel.ReadFile(result, null, "p", this.Write("capture.pcap", Export), pcapLog);
            Assert.Equal(LogMessagePriority.Warning, pcapLog.Entries.OfType<LogMessage>().Last().Priority);

            var brokenLog = new Log();
            OverseerApplicationViewModel.ReadFile(result, null, "p", this.Write("broken.xml", "<export><protocol>"), brokenLog);
            Assert.Equal(LogMessagePriority.Error, brokenLog.Entries.OfType<LogMessage>().Last().Priority);

            var unknownLog = new Log();
            OverseerApplicationViewModel.ReadFile(result, null, "p", this.Write("sip.xml", "<export><protocol type=\"SIP\"/><protocol type=\"FTP\"/></export>"), unknownLog);
            var warnings = unknownLog.Entries.OfType<LogMessage>().Where(m => m.Priority == LogMessagePriority.Warning).ToList();
            Assert.Equal(2, warnings.Count);
            Assert.All(warnings, w => Assert.True(w.LineInfo.HasInfo));

            Assert.Empty(result);
        }

        [Fact]
        public void FullFilePathRefusesAFileOutsideTheExportFolder()
        {
            var file = this.Write("export.xml", Export);
            var result = new List<Event>();
            OverseerApplicationViewModel.ReadFile(result, null, "p", file, new Log());
            var response = ((EventHttp)result[0]).RequestResponsePairs[0].Response;

            response.File = Path.Combine("..", Path.GetFileName(this.directory) + "2", "secret.txt");

            Assert.Throws<UnauthorizedAccessException>(() => response.FullFilePath);
        }
    }
}
