/*
 * Reads a communication-check reply. FromRespuesta deserializes the first child of the SOAP body,
 * which must be an unqualified return element, into the flag and every mensajesList child. An
 * empty body throws ArgumentOutOfRangeException.
 */
using System.Xml.Serialization;
using System.Linq;
using LibreriaConexion.Classes;
// ReSharper disable InconsistentNaming

namespace LibreriaConexion.Responses
{
    [XmlRoot("return", Namespace = "")]
    public class RespuestaVerificarComunicacion : SiatObject
    {
        public bool transaccion;

        [XmlElement("mensajesList")] public MensajeServicio[] mensajeList;

        public static RespuestaVerificarComunicacion FromRespuesta(Respuesta res)
        {
            var c = new RespuestaVerificarComunicacion();
            c.FromXElement(res.envelopBody.Elements().ToList()[0]);
            return c;
        }
    }
}
