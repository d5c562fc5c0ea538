/*
 * FromRespuesta passes the first child element of a Respuesta's body to the inherited FromXElement
 * to build this type, which exposes transaccion and listaActividades; a null or childless body
 * throws.
 */
using LibreriaConexion.Classes;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace LibreriaConexion.Responses
{
    public class RespuestaListaActividades:SiatObject
    {
        public bool transaccion;
        [XmlElement("listaActividades")]
        public List<ActividadesDto> listaActividades;

        public static RespuestaListaActividades FromRespuesta(Respuesta res)
        {
            RespuestaListaActividades rp = new RespuestaListaActividades();

            rp.FromXElement(res.envelopBody.Elements().ToList()[0]);

            return rp;
        }
    }
}
