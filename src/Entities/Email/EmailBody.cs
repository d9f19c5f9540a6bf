using SylaDor.Entities.Http;
using SylaDor.Utils;

namespace SylaDor.Entities.Email
{
    /// <summary>
    /// One body of an e-mail, from an 'event/body' tag; its content lies in File.
    /// </summary>
    public class EmailBody
    {
        /// <summary>
        /// MIME type, e.g. "text/plain" or "text/html"
        /// </summary>
        public string ContentType { get; set; }

        /// <summary>
        /// Content file, relative to the export's folder
        /// </summary>
        public string File { get; set; }

        /// <summary>
        /// E-mail of parent
        /// </summary>
        public EventEmail EventEmail { get; set; }

        /// <summary>
        /// Full file path; throws UnauthorizedAccessException when it lies outside the export's folder
        /// </summary>
        public string FullFilePath { get { return HttpResponse.CombineWithinDirectory(PathHelper.UpDirectories(1, EventEmail.FileOfOrigin.FullPath), File); } }
    }
}
