using LibreriaConexion.Classes;
using LibreriaConexion.Exceptions;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace LibreriaConexion.Responses
{
    /// <summary>
    /// Root name is bound to RespuestaListaEventos.
    /// </summary>
    [XmlRoot("RespuestaListaEventos", Namespace = null)]
    public class RespuestaListaEventosSignificativos:SiatObject
    {
        [XmlElement("listaCodigos")]
        public List<ConsultaEventosSignificativosDto> listaCodigos;
        public bool transaccion;
        [XmlElement("mensajesList")]
        public MensajeServicio[] mensajesList;

        /// <summary>
        /// Maps the body's first child; it throws on an empty Respuesta.
        /// </summary>
        public static RespuestaListaEventosSignificativos FromRespuesta(Respuesta res)
        {
            RespuestaListaEventosSignificativos rp = new RespuestaListaEventosSignificativos();

            rp.FromXElement(res.envelopBody.Elements().ToList()[0]);

            return rp;

        }
    }
}
