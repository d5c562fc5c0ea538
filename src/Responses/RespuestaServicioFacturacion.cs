/*
 * FromRespuesta creates an empty instance and fills it from the first child element of the SOAP
 * body; a body with no children throws ArgumentOutOfRangeException.
 */
using System.Linq;
using LibreriaConexion.Classes;
// ReSharper disable InconsistentNaming

namespace LibreriaConexion.Responses
{
    public class RespuestaServicioFacturacion : RespuestaRecepcion
    {
        public static RespuestaServicioFacturacion FromRespuesta(Respuesta res)
        {
            var c = new RespuestaServicioFacturacion();
            c.FromXElement(res.envelopBody.Elements().ToList()[0]);
            return c;
        }
    }
}
