using System;
using System.Collections.Generic;
using System.Net;
using SylaDor.Entities.Base;

namespace SylaDor.Entities.Http
{
    /// <summary>
    /// An HTTP connection: its end points and the requests and responses sent over it.
    /// </summary>
    public class EventHttp : Event
    {
        /// <summary>
        /// Source IP address; a field, so that IPAddress.TryParse can write it
        /// </summary>
        public IPAddress SrcIp;

        /// <summary>
        /// Destination IP address; a field, so that IPAddress.TryParse can write it
        /// </summary>
        public IPAddress DstIp;

        public string SrcIpVersion { get; set; }
        public string SrcIpPort { get; set; }
        public string DstIpVersion { get; set; }
        public string DstIpPort { get; set; }

        /// <summary>
        /// Requests with their responses; null until SetRequestResponsePairs is called
        /// </summary>
        public List<HttpRequestResponsePair> RequestResponsePairs { get; private set; }

        /// <summary>
        /// Pairs the n-th request with the n-th response, as HTTP answers in order on one
        /// connection; the rest of the longer list is paired with null. Every pair and response
        /// points back at evt.
        /// </summary>
        public void SetRequestResponsePairs(EventHttp evt, List<HttpRequest> requests, List<HttpResponse> responses)
        {
            this.RequestResponsePairs = new List<HttpRequestResponsePair>();
            for (int i = 0; i < Math.Max(requests.Count, responses.Count); i++)
            {
                var response = i < responses.Count ? responses[i] : null;
                if (response != null)
                {
                    response.EventHttp = evt;
                }

                this.RequestResponsePairs.Add(new HttpRequestResponsePair()
                {
                    Request = i < requests.Count ? requests[i] : null,
                    Response = response,
                    EventHttp = evt
                });
            }
        }
    }
}
