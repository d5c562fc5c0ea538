using LibreriaConexion.Classes;
using LibreriaConexion.Exceptions;
using System.Linq;
using System.Xml.Serialization;

namespace LibreriaConexion.Responses
{
    public class RespuestaCierrePuntoVenta:SiatObject
    {
        [XmlElement("mensajesList")]
        public MensajeServicio[] mensajesList;
        public bool transaccion;
        /// <summary>
        /// Takes the first body child; throws if the body is null or has no children.
        /// </summary>
        public static RespuestaCierrePuntoVenta FromRespuesta(Respuesta res)
        {
            RespuestaCierrePuntoVenta rp = new RespuestaCierrePuntoVenta();

            rp.FromXElement(res.envelopBody.Elements().ToList()[0]);

            return rp;
        }
    }
}
