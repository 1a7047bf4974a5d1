/*
 * Plain result of SendRequestAsync: the status code and the complete body bytes.
 */
using System.Net;

namespace WebGate.Utility
{
    class HttpResponse
    {
        public HttpStatusCode statusCode;
        public byte[] content;
    }
}
