/*
 * Wraps only listaActividadesDocumentoSector, with no transaccion or mensajesList; FromRespuesta
 * passes the first child element of the Respuesta's body to the inherited FromXElement and throws
 * on a null or childless body.
 */
using LibreriaConexion.Classes;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace LibreriaConexion.Responses
{
    public class RespuestaListaActividadesDocumentoSector : SiatObject
    {
        [XmlElement("listaActividadesDocumentoSector")]
        public List<ActividadesDocumentoSectorDto> listaActividadesDocumentoSector;

        public static RespuestaListaActividadesDocumentoSector FromRespuesta(Respuesta res)
        {
            RespuestaListaActividadesDocumentoSector rp = new RespuestaListaActividadesDocumentoSector();

            rp.FromXElement(res.envelopBody.Elements().ToList()[0]);

            return rp;
        }
    }
}
