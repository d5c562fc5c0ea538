/*
 * Passes one element of a Respuesta's body to the inherited FromXElement to build a RespuestaCufd;
 * a null body or one with no child elements throws.
 */
using LibreriaConexion.Classes;
using LibreriaConexion.Exceptions;
using System;
using System.Linq;
using System.Xml.Serialization;

namespace LibreriaConexion.Responses
{
    public class RespuestaCufd:SiatObject
    {
        public string codigo;
        public string codigoControl;
        public string direccion;
        public DateTime fechaVigencia;
        public bool transaccion;
        [XmlElement("mensajesList")]
        public MensajeServicio[] mensajeList;

        public static RespuestaCufd FromRespuesta(Respuesta res)
        {
            RespuestaCufd cufd = new RespuestaCufd();

            // Descendants lists elements in document order, so index 0 is the body's first child
            // element, the same one Elements()[0] would give.
            cufd.FromXElement(res.envelopBody.Descendants().ToList()[0]);

            return cufd;
        }
    }
}
