/*
 * Builds a RespuestaCierreOperaciones from a Respuesta by passing the first child element of its
 * envelope body to the inherited FromXElement; a null body or one with no child elements throws.
 */
using LibreriaConexion.Classes;
using LibreriaConexion.Exceptions;
using System.Linq;
using System.Xml.Serialization;

namespace LibreriaConexion.Responses
{
    public class RespuestaCierreOperaciones:SiatObject
    {
        [XmlElement("mensajesList")]
        public MensajeServicio[] mensajesList;
        public bool transaccion;
        public static RespuestaCierreOperaciones FromRespuesta(Respuesta res)
        {
            RespuestaCierreOperaciones rp = new RespuestaCierreOperaciones();

            rp.FromXElement(res.envelopBody.Elements().ToList()[0]);

            return rp;
        }
    }
}
