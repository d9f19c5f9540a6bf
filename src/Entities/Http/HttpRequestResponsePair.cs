namespace SylaDor.Entities.Http
{
    /// <summary>
    /// A request and the response to it; either may be null when the other has no partner.
    /// </summary>
    public class HttpRequestResponsePair
    {
        public HttpRequest Request { get; set; }
        public HttpResponse Response { get; set; }

        /// <summary>
        /// Event http of parent
        /// </summary>
        public EventHttp EventHttp { get; set; }
    }
}
