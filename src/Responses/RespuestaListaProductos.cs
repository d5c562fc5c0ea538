/*
 * Result of sincronizarListaProductosServicios: FromRespuesta passes the Respuesta body's first
 * child element to the inherited FromXElement, building a list typed as ProductosDto; a null or
 * childless body throws.
 */
using LibreriaConexion.Classes;
using LibreriaConexion.Exceptions;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace LibreriaConexion.Responses
{
    public class RespuestaListaProductos:SiatObject
    {
        [XmlElement("listaCodigos")]
        public List<ProductosDto> listaCodigos;
        public static RespuestaListaProductos FromRespuesta(Respuesta res)
        {
            RespuestaListaProductos rp = new RespuestaListaProductos();

            rp.FromXElement(res.envelopBody.Elements().ToList()[0]);

            return rp;
        }
    }
}
