/*
 * Result type used by most sync methods of ServiceFacturacionSincronizacion: FromRespuesta passes
 * the body's first child element to the inherited FromXElement, throwing on a null or childless
 * body.
 */
using LibreriaConexion.Classes;
using LibreriaConexion.Exceptions;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace LibreriaConexion.Responses
{
    public class RespuestaListaParametricas:SiatObject
    {
        public bool transaccion;
        [XmlElement("listaCodigos")]
        public List<ParametricasDto> listaCodigos;

        public static RespuestaListaParametricas FromRespuesta(Respuesta res)
        {
            RespuestaListaParametricas rp = new RespuestaListaParametricas();

            rp.FromXElement(res.envelopBody.Elements().ToList()[0]);

            return rp;
        }
    }
}
