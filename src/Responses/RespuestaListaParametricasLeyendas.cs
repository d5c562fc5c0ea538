/*
 * Holds only listaCodigos typed as ParametricaLeyendasDto, with no transaccion field;
 * FromRespuesta passes the first child element of a Respuesta's body to the inherited FromXElement
 * and throws on a null or childless body.
 */
using LibreriaConexion.Classes;
using LibreriaConexion.Exceptions;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace LibreriaConexion.Responses
{
    public class RespuestaListaParametricasLeyendas:SiatObject
    {
        [XmlElement("listaCodigos")]
        public List<ParametricaLeyendasDto> listaCodigos;

        public static RespuestaListaParametricasLeyendas FromRespuesta(Respuesta res)
        {
            RespuestaListaParametricasLeyendas rp = new RespuestaListaParametricasLeyendas();

            rp.FromXElement(res.envelopBody.Elements().ToList()[0]);

            return rp;
        }
    }
}
