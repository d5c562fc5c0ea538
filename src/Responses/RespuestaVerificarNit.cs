/*
 * FromRespuesta takes the first descendant of the SOAP body, which in document order is its first
 * child element, and fills the flag and the mensajesList array from it.
 */
using System.Linq;
using System.Xml.Serialization;
using LibreriaConexion.Classes;

namespace LibreriaConexion.Responses
{
    public class RespuestaVerificarNit : SiatObject
    {
        [XmlElement("mensajesList")] public MensajeServicio[] mensajesList;

        public bool transaccion;

        public static RespuestaVerificarNit FromRespuesta(Respuesta res)
        {
            var c = new RespuestaVerificarNit();
            c.FromXElement(res.envelopBody.Descendants().ToList()[0]);
            return c;
        }
    }
}
