// Stand-in for the SimpleSOAPClient package, which the registry here does not serve: the client and
// its delegating handler, with only the members that ServiceSiat.callAction uses.
using SimpleSOAPClient.Handlers;
using SimpleSOAPClient.Models;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace SimpleSOAPClient
{
    public class SoapClient
    {
        internal List<DelegatingSoapHandler> Handlers { get; } = new List<DelegatingSoapHandler>();

        public void AddHandler(DelegatingSoapHandler handler)
        {
            Handlers.Add(handler);
        }
    }
}

namespace SimpleSOAPClient.Handlers
{
    /// <summary>
    /// Each hook that is set is called by ClientHelpers.Send in its place: the envelope before it is
    /// written, the HTTP request before it goes out, the HTTP response, and the envelope read back.
    /// </summary>
    public class DelegatingSoapHandler
    {
        public Func<SoapClient, HttpRequestArguments, CancellationToken, Task> OnHttpRequestAsyncAction { get; set; }
        public Func<SoapClient, HttpResponseArguments, CancellationToken, Task> OnHttpResponseAsyncAction { get; set; }
        public Func<SoapClient, SoapEnvelope, CancellationToken, Task> OnSoapEnvelopeRequestAsyncAction { get; set; }
        public Func<SoapClient, SoapEnvelope, CancellationToken, Task> OnSoapEnvelopeResponseAsyncAction { get; set; }
    }

    public class HttpRequestArguments
    {
        public HttpRequestMessage Request { get; set; }
    }

    public class HttpResponseArguments
    {
        public string Url { get; set; }
        public string Action { get; set; }
        public HttpResponseMessage Response { get; set; }
    }
}
