using System;
using System.Linq.Expressions;
using SylaDor.Utils;
using System.IO;

namespace SylaDor.Entities.Http
{
    /// <summary>
    /// Built from an 'event/response' tag. Archive is set, and IsWebresponse is true, only when the
    /// tag has an 'archive' attribute.
    /// </summary>
    public class HttpResponse
    {
        /// <summary>
        /// Is this web response
        /// </summary>
        public bool IsWebresponse { get; set; }

        /// <summary>
        /// Timestamp of the responses
        /// </summary>
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// Content-type
        /// </summary>
        public string MimeType { get; set; }

        /// <summary>
        /// Content-length
        /// </summary>
        public int Length { get; set; }

        /// <summary>
        /// Content name
        /// </summary>
        public string File { get; set; }

        /// <summary>
        /// Event http of parent
        /// </summary>
        public EventHttp EventHttp { get; set; }

        /// <summary>
        /// Full file path
        /// </summary>
        public string FullFilePath { get { return CombineWithinDirectory(PathHelper.UpDirectories(1, EventHttp.FileOfOrigin.FullPath), File); } } 

        /// <summary>
        /// Resolves relativePath under baseDirectory and throws UnauthorizedAccessException if the
        /// result escapes it. For example, with root C:\cap, "a\b.html" gives C:\cap\a\b.html,
        /// while "..\x" gives C:\x and throws.
        /// </summary>
        internal static string CombineWithinDirectory(string baseDirectory, string relativePath)
        {
            // An empty or null base directory means the current directory.
            var root = Path.GetFullPath(string.IsNullOrEmpty(baseDirectory) ? "." : baseDirectory);
            var fullPath = Path.GetFullPath(Path.Combine(root, relativePath));
            // The trailing separator stops a sibling such as C:\capture2 from passing as inside
            // C:\cap.
            var prefix = root.EndsWith(Path.DirectorySeparatorChar.ToString()) ? root : root + Path.DirectorySeparatorChar;
            // The comparison ignores case because Windows paths do.
            if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                throw new UnauthorizedAccessException("The response file lies outside the capture directory.");
            }
            return fullPath;
        }
                

        /// <summary>
        /// Containing archive name
        /// </summary>
        public string Archive { get; set; }

        /// <summary>
        /// Full response URL
        /// </summary>
        public Uri Uri { get; set; }

        /// <summary>
        /// Flag if the component is not well extracted
        /// </summary>
        public bool IsMalformed { get; set; }

    }
}
