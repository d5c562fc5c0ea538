/*
 * Base for the SOAP service classes: it keeps the credentials and environment a request needs,
 * copied from a SiatConfig by SetConfig or assigned directly. callAction builds a headerless
 * envelope whose body is an element named after the action in the siat namespace, wrapping the
 * request's XML, and sends it to the endpoint in wsdl through a handler that rewrites the HTTP
 * headers with the token. A reply whose body carries a faultcode becomes a SiatException;
 * otherwise the body and headers are stored in a Respuesta that the subclass parses.
 */
using LibreriaConexion.Classes;
using LibreriaConexion.Exceptions;
using LibreriaConexion.Requests;
using LibreriaConexion.Responses;
using LibreriaConexion.Services;
using SimpleSOAPClient;
using SimpleSOAPClient.Exceptions;
using SimpleSOAPClient.Handlers;
using SimpleSOAPClient.Helpers;
using SimpleSOAPClient.Models;
using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Xml.Linq;
using System.Xml.Serialization;
using SoapClient = SimpleSOAPClient.SoapClient;

namespace LibreriaConexion.Services
{
    [Serializable]
    public class ServiceSiat
    {
        /// <summary>
        /// Left null here; a subclass constructor assigns the endpoint, and callAction passes it to
        /// ClientHelpers.Send on each call.
        /// </summary>
        protected string wsdl = null;
        /// <summary>
        /// cuis, cufd and codigoControl are not touched by SetConfig and must be assigned directly
        /// when a request needs them.
        /// </summary>
        public string cuis = null;
        public string cufd = null;
        public string codigoControl = null;
        public string token = null;
        public int modalidad;
        public int ambiente;
        public string codigoSistema = null;
        public string nit = null;
        protected SiatConfig config;
        public const int Infinite = -1;

        protected XNamespace siatNs = "https://siat.impuestos.gob.bo/";
        protected string siatNsPrefix = "ns1";



        public ServiceSiat()
        {

        }
        /// <summary>
        /// Copies token, modalidad, ambiente, codigoSistema and nit from cfg into the public
        /// fields; a null cfg throws at the token line.
        /// </summary>
        public void SetConfig(SiatConfig cfg)
        {
            config = cfg;
            token = config.tokenDelegado;
            modalidad = config.modalidad;
            ambiente = config.ambiente;
            codigoSistema = config.codigoSistema;
            nit = config.nit;
            
        }

        /// <summary>
        /// Any exception, including the SiatException raised for a fault, is logged and thrown on
        /// to the caller.
        /// </summary>
        public async Task<Respuesta> callAction(string action, Solicitud data)
        {           
            // ServicePointManager is static, so this setting applies to the whole process, not
            // just to this call.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            // A new client and handler are built for every call, and the handler closure reads the
            // token and wsdl fields when the request runs.
            SoapClient client = new SoapClient();
            client.AddHandler(new DelegatingSoapHandler()
            {
                OnHttpRequestAsyncAction = async (sc, d, c) =>
                {
                    System.IO.Stream stream = await d.Request.Content.ReadAsStreamAsync();
                    System.IO.StreamReader reader = new System.IO.StreamReader(stream);
                    System.Console.WriteLine("OnHttpRequestAsyncAction");
                    System.Console.WriteLine(wsdl);
                    System.Console.WriteLine(reader.ReadToEnd());
                    // Removing first keeps a single SOAPAction header, which is replaced by an
                    // empty quoted string; apikey carries TokenApi followed by the token, so a
                    // token abc gives TokenApi abc.
                    d.Request.Headers.Remove("SOAPAction");                    
                    d.Request.Headers.Add("apikey", String.Format("TokenApi {0}",token));
                    d.Request.Headers.Add("SOAPAction", "\"\"");                    
                    foreach (var h in d.Request.Headers)
                    {
                        Console.Write("{0}: ", h.Key);
                        // Every header is printed except the apikey value, which is masked.
                        if (h.Key == "apikey")
                        {
                            Console.Write("***");
                        }
                        else
                        {
                            foreach (var v in h.Value)
                                Console.Write("{0}", v);
                        }
                        Console.WriteLine("");
                    }
                },
                OnHttpResponseAsyncAction = async (sc, d, c) =>
                {
                    await Task.Run(() => Console.WriteLine("SOAP Outbound Response -> {0}({1}) {2} {3}",
                                                                d.Url,
                                                                d.Action,
                                                                (int)d.Response.StatusCode,
                                                                d.Response.StatusCode));
                },
                OnSoapEnvelopeRequestAsyncAction = async (soapClient,d,cancellationToken)=>
                {
                    await Task.Run(() => Console.WriteLine("OnSoapEnvelopeRequestAsyncAction"));

                },
                OnSoapEnvelopeResponseAsyncAction = async (soapClient, d, cancellationToken) =>
                {
                    await Task.Run(() => Console.WriteLine("OnSoapEnvelopeResponseAsyncAction"));

                }
            });
            Respuesta respuesta = new Respuesta();
  
            try
            {
                {
                    SoapEnvelope envelop = new SoapEnvelope();

                    // The body element is named by action in siatNs with the ns1 prefix declared
                    // on it, for example ns1:sincronizarActividades, and holds data.ToXml() as its
                    // content.
                    envelop.Header = null;
                    envelop.Body.Value = new XElement(siatNs + action,
                                        new XAttribute(XNamespace.Xmlns + siatNsPrefix, siatNs),data.ToXml());
                    if (action == "verificarComunicacion")                    
                    {
                        // SetValue replaces all child nodes with empty text, so for this action
                        // the request payload is dropped while the element and its namespace
                        // attribute stay.
                        envelop.Body.Value.SetValue("");
                    }
                    SoapEnvelope enveloperesponse = await Task.Run(() => ClientHelpers.Send(client,
                                                        wsdl,
                                                        action,
                                                        envelop));
                    Console.WriteLine("response: {0}", enveloperesponse.Body.Value.ToString());
                    // Looks for an unqualified faultcode child of the returned body element, the
                    // form SOAP 1.1 uses inside Fault; a missing faultstring casts to null rather
                    // than throwing.
                    XElement faultxml = enveloperesponse.Body.Value.Element("faultcode");
                    if (faultxml != null)
                    {
                        SiatFault fault = new SiatFault();
                        fault.faultcode = (string)faultxml;
                        faultxml = enveloperesponse.Body.Value.Element("faultstring");
                        fault.faultstring =(string) faultxml;
                        throw new SiatException(fault);
                    }
                    respuesta.SetEnvelopBody(enveloperesponse.Body.Value);
                    // The header and body are stored only when no fault was found.
                    respuesta.SetEnvelopHeader(enveloperesponse.Header?.Headers);
                }
            }
            catch (SoapEnvelopeSerializationException ex)
            {
                // Each handler logs the message and rethrows with throw;, which keeps the original
                // stack trace; the specific SOAP exception types come before System.Exception, as
                // C# requires.
                Console.WriteLine(ex.Message);
                throw;
            }
            catch (SoapEnvelopeDeserializationException ex)
            {
                Console.WriteLine(ex.Message);
                throw;
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw;
            }
            // Reached only when no fault and no exception occurred; the body was already
            // dereferenced for logging, so the returned Respuesta always has a non-null body.
            return respuesta;
        }
    }
}
