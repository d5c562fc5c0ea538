/*
 * Carries codigoPuntoVenta, transaccion and service messages; FromRespuesta passes the first child
 * element of a Respuesta's body to the inherited FromXElement, so a null or childless body throws
 * before any object is returned.
 */
using LibreriaConexion.Classes;
using LibreriaConexion.Exceptions;
using System.Linq;
using System.Xml.Serialization;

namespace LibreriaConexion.Responses
{
    public class RespuestaRegistroPuntoVenta:SiatObject
    {
        public string codigoPuntoVenta;
        public bool transaccion;
        [XmlElement("mensajesList")]
        public MensajeServicio[] mensajesList;

        public static RespuestaRegistroPuntoVenta FromRespuesta(Respuesta res)
        {
            RespuestaRegistroPuntoVenta rp = new RespuestaRegistroPuntoVenta();
           
            rp.FromXElement(res.envelopBody.Elements().ToList()[0]);

            return rp;
        }
    }
}
