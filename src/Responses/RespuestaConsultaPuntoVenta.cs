/*
 * FromRespuesta passes the first child element of the Respuesta's body to the inherited
 * FromXElement; a null or childless body throws instead of returning an empty result.
 */
using LibreriaConexion.Classes;
using LibreriaConexion.Exceptions;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace LibreriaConexion.Responses
{
    public class RespuestaConsultaPuntoVenta:SiatObject
    {
        [XmlElement("mensajesList")]
        public MensajeServicio[] mensajesList;
        public bool transaccion;
        /// <summary>
        /// The attribute gives XmlSerializer the element name listaPuntosVentas, which differs from
        /// the field name.
        /// </summary>
        [XmlElement("listaPuntosVentas")]
        public List<PuntoVenta> listaPuntoVenta;

        public static RespuestaConsultaPuntoVenta FromRespuesta(Respuesta res)
        {
            RespuestaConsultaPuntoVenta rp = new RespuestaConsultaPuntoVenta();

            rp.FromXElement(res.envelopBody.Elements().ToList()[0]);

            return rp;
        }
    }
}
