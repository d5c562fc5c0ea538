// Stand-in for the SimpleSOAPClient package, which the registry here does not serve: the synchronous
// Send that ServiceSiat.callAction calls, over real HTTP.
using SimpleSOAPClient.Exceptions;
using SimpleSOAPClient.Handlers;
using SimpleSOAPClient.Models;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace SimpleSOAPClient.Helpers
{
    /// <summary>
    /// Sends one SOAP envelope synchronously over a single shared HttpClient. Every handler of the
    /// client runs its hooks in turn, blocking on each, before and after the HTTP exchange. The
    /// body is wrapped in an Envelope with an optional Header. The reply's first Body child comes
    /// back. Build and parse failures are wrapped in the library's exception types.
    /// </summary>
    public static class ClientHelpers
    {
        private static readonly HttpClient http = new HttpClient();
        private static readonly XNamespace soapNs = "http://schemas.xmlsoap.org/soap/envelope/";

        /// <summary>
        /// POSTs the envelope to url and reads the reply envelope, also from an HTTP 500, which is how
        /// a SOAP fault arrives; any other failed status throws HttpRequestException.
        /// </summary>
        public static SoapEnvelope Send(SoapClient client, string url, string action, SoapEnvelope envelope)
        {
            RunHooks(client, h => h.OnSoapEnvelopeRequestAsyncAction?.Invoke(client, envelope, CancellationToken.None));
            string xml;
            try
            {
                xml = new XElement(soapNs + "Envelope",
                    new XAttribute(XNamespace.Xmlns + "soapenv", soapNs),
                    envelope.Header == null ? null : new XElement(soapNs + "Header", envelope.Header.Headers),
                    new XElement(soapNs + "Body", envelope.Body.Value ?? throw new ArgumentException("the body is empty")))
                    .ToString(SaveOptions.DisableFormatting);
            }
            catch (Exception ex)
            {
                throw new SoapEnvelopeSerializationException(ex);
            }

            var request = new HttpRequestMessage(HttpMethod.Post, url)
            {
                Content = new StringContent(xml, Encoding.UTF8, "text/xml")
            };
            request.Headers.Add("SOAPAction", "\"" + action + "\"");
            RunHooks(client, h => h.OnHttpRequestAsyncAction?.Invoke(client, new HttpRequestArguments { Request = request }, CancellationToken.None));
            HttpResponseMessage response = http.Send(request);
            RunHooks(client, h => h.OnHttpResponseAsyncAction?.Invoke(client,
                new HttpResponseArguments { Url = url, Action = action, Response = response }, CancellationToken.None));
            if (response.StatusCode != HttpStatusCode.InternalServerError)
                response.EnsureSuccessStatusCode();

            var reply = new SoapEnvelope();
            try
            {
                XElement root = XElement.Parse(response.Content.ReadAsStringAsync().GetAwaiter().GetResult());
                if (root.Name != soapNs + "Envelope")
                    throw new FormatException("the root is " + root.Name);
                reply.Header.Headers = root.Element(soapNs + "Header")?.Elements().ToArray() ?? new XElement[0];
                reply.Body.Value = root.Element(soapNs + "Body").Elements().First();
            }
            catch (Exception ex)
            {
                throw new SoapEnvelopeDeserializationException(ex);
            }
            RunHooks(client, h => h.OnSoapEnvelopeResponseAsyncAction?.Invoke(client, reply, CancellationToken.None));
            return reply;
        }

        private static void RunHooks(SoapClient client, Func<DelegatingSoapHandler, Task> hook)
        {
            foreach (var handler in client.Handlers)
                (hook(handler) ?? Task.CompletedTask).GetAwaiter().GetResult();
        }
    }
}
