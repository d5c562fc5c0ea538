// Stand-in for the SimpleSOAPClient package, which the registry here does not serve: the SOAP 1.1
// envelope model and the errors of writing and reading it.
using System;
using System.Xml.Linq;

namespace SimpleSOAPClient.Models
{
    public class SoapEnvelope
    {
        /// <summary>
        /// Set to null, no Header element is written; a parsed reply always has one.
        /// </summary>
        public SoapEnvelopeHeader Header { get; set; } = new SoapEnvelopeHeader();
        public SoapEnvelopeBody Body { get; set; } = new SoapEnvelopeBody();
    }

    public class SoapEnvelopeHeader
    {
        public XElement[] Headers { get; set; } = new XElement[0];
    }

    public class SoapEnvelopeBody
    {
        /// <summary>
        /// The one element inside the SOAP body.
        /// </summary>
        public XElement Value { get; set; }
    }
}

namespace SimpleSOAPClient.Exceptions
{
    public class SoapEnvelopeSerializationException : Exception
    {
        public SoapEnvelopeSerializationException(Exception inner)
            : base("The SOAP envelope could not be written: " + inner.Message, inner)
        {
        }
    }

    public class SoapEnvelopeDeserializationException : Exception
    {
        public SoapEnvelopeDeserializationException(Exception inner)
            : base("The reply could not be read as a SOAP envelope: " + inner.Message, inner)
        {
        }
    }
}
