using System;

namespace SylaDor.Entities.Http
{
    /// <summary>
    /// Built from an 'event/request' tag. ProtocolHttp.Process sets only Method, Timestamp and Uri,
    /// leaving IsWebrequest and IsMalformed false.
    /// </summary>
    public class HttpRequest
    {
        /// <summary>
        /// Is this web request
        /// </summary>
        public bool IsWebrequest { get; set; }

        /// <summary>
        /// Request method
        /// </summary>
        public HttpVerb Method { get; set; }

        /// <summary>
        /// Full requested URL
        /// </summary>
        public Uri Uri { get; set; }

        /// <summary>
        /// Timestamp of the requests
        /// </summary>
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// Flag if the component is not well extracted
        /// </summary>
        public bool IsMalformed { get; set; }
    }
}
