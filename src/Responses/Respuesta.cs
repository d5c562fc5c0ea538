/*
 * Wraps a raw SOAP response for callAction: the setters store the returned body element and header
 * elements, and ParseEnvelopBody hands the body to FromXElement inherited from SiatObject.
 */
using LibreriaConexion.Classes;
using System.Xml.Linq;

namespace LibreriaConexion.Responses
{
    public class Respuesta:SiatObject
    {
        public XElement[] envelopHeader;
        public XElement envelopBody;
        public void SetEnvelopBody(XElement el)
        {
            this.envelopBody = el;
        }
        public void SetEnvelopHeader(XElement[] el)
        {
            envelopHeader = el;
        }

        public void ParseEnvelopBody()
        {
            // With a null body this quietly does nothing.
            if (envelopBody == null)
                return;
            FromXElement(this.envelopBody);
        }
    }
}
