/*
 * Lists HTTP request methods plus MSEARCH and UNKNOWN; GET is the zero default.
 */
namespace SylaDor.Entities.Http
{
    public enum HttpVerb
    {
        GET,
        HEAD,
        POST,
        PUT,
        DELETE,
        OPTIONS,
        CONNECT,
        TRACE,
        MSEARCH,
        UNKNOWN
    }
}
